using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// Reads a bound number that may come as a number or as text ("2,500.5")
    /// </summary>
    static class ConverterValue
    {
        public static bool TryGetNumber(object value, out double number)
        {
            return double.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        }

        public static bool IsTrue(object value)
        {
            if (TryGetNumber(value, out double number))
                return number != 0;
            return bool.TryParse(System.Convert.ToString(value), out bool flag) && flag;
        }

        public static ImageSource ImageFromURL(object value)
        {
            string url = System.Convert.ToString(value)?.Trim();
            if (string.IsNullOrEmpty(url))
                return null;
            if (AnimationCLS.ObjDefaultAvatar.TryGetValue(url, out string avatar))
                return avatar;
            return url;
        }
    }

    /// <summary>
    /// A converter for bindings that only read their source
    /// </summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// true -> false and false -> true
    /// </summary>
    public class InverseBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !ConverterValue.IsTrue(value);
        }
    }

    /// <summary>
    /// Large amounts in short: 1500 -> "1.5K", 2000000 -> "2M"; "10/20" blinds and "min/max" limits part by part
    /// </summary>
    public class BigNumberToKMBConverter : OneWayConverter
    {
        static readonly string[] Units = { "", "K", "M", "B" };

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            return string.Join("/", System.Convert.ToString(value, CultureInfo.InvariantCulture).Split('/').Select(ToKMB));
        }

        static string ToKMB(string part)
        {
            if (!ConverterValue.TryGetNumber(part, out double number))
                return part;
            int unit = 0;
            while (Math.Round(Math.Abs(number), 2) >= 1000 && unit < Units.Length - 1)
            {
                number /= 1000;
                unit++;
            }
            return number.ToString("0.##", CultureInfo.InvariantCulture) + Units[unit];
        }
    }

    /// <summary>
    /// An amount with thousands separators and at most two decimals, followed by the currency given as parameter ("JC")
    /// </summary>
    public class CurrencyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!ConverterValue.TryGetNumber(value, out double amount))
                return System.Convert.ToString(value);
            string text = amount.ToString("#,0.##", culture ?? CultureInfo.InvariantCulture);
            return parameter == null ? text : text + " " + parameter;
        }
    }

    /// <summary>
    /// A design size in pixels shown in dp through the display scale factor (parameter "W" width, "H" height); a GridLength for row heights
    /// </summary>
    public class DSFValueConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double size;
            if (value is GridLength length)
                size = length.Value;
            else
                ConverterValue.TryGetNumber(value, out size);
            size = System.Convert.ToString(parameter) == "W" ? App.ConvertWidthPixelsToDp((float)size) : App.ConvertHeightPixelsToDp((float)size);
            if (targetType == typeof(GridLength))
                return new GridLength(size);
            return size;
        }
    }

    /// <summary>
    /// Text in Hebrew starts with a right-to-left mark, so mixed text (numbers, names) reads right to left
    /// </summary>
    public class HebrewTextConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = System.Convert.ToString(value);
            if (SettingsImplementationChanges.Lang == "he" && !string.IsNullOrEmpty(text))
                return "\u200F" + text;
            return text;
        }
    }

    /// <summary>
    /// The table's colour code ("#FFD700") as the colour of its name
    /// </summary>
    public class GameLobbyColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string code = System.Convert.ToString(value)?.Trim();
            return string.IsNullOrEmpty(code) ? Color.White : Color.FromHex(code);
        }
    }

    /// <summary>
    /// The game id of a table as the icon of its game type
    /// </summary>
    public class GameIDToGameTypeIconConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : (ImageSource)("GameTypeIcon" + value);
        }
    }

    /// <summary>
    /// The game id of a table as the background image of its row
    /// </summary>
    public class GameIDToGameBGImageConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : (ImageSource)("GameTableBG" + value);
        }
    }

    /// <summary>
    /// The VIP level as its star image
    /// </summary>
    public class VIPStarImgConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : (ImageSource)("VIPStar" + value);
        }
    }

    /// <summary>
    /// A name-to-image entry (as in AnimationCLS.ObjDefaultAvatar) as its image
    /// </summary>
    public class ConverterDict2Img : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is KeyValuePair<string, string> entry ? (ImageSource)entry.Value : ConverterValue.ImageFromURL(value);
        }
    }

    /// <summary>
    /// A player's image: a web address, a default avatar's name or an image file; none gives the user icon
    /// </summary>
    public class ProfileImageFromURL : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConverterValue.ImageFromURL(value) ?? AnimationCLS.Image_User;
        }
    }

    /// <summary>
    /// A tournament's header image from its address; none shows no image
    /// </summary>
    public class TourneyListHeaderImageFromURL : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConverterValue.ImageFromURL(value);
        }
    }

    /// <summary>
    /// Rebuys / add-ons badge: shown when the tournament allows any (count above 0)
    /// </summary>
    public class ConvertTourmentRImage : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConverterValue.IsTrue(value);
        }
    }

    /// <summary>
    /// Late registration badge: shown while late registration is open
    /// </summary>
    public class ConvertTourmentLateImage : ConvertTourmentRImage
    {
    }

    /// <summary>
    /// A sit-and-go (IsSTT) starts when it fills, so its start time is hidden
    /// </summary>
    public class StartTimeVisibility : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !ConverterValue.IsTrue(value);
        }
    }

    /// <summary>
    /// A tournament's status ("Late Reg") as its status image ("TourneyStatusLateReg")
    /// </summary>
    public class TournamentsStatusConverterTournament : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string status = System.Convert.ToString(value)?.Replace(" ", "");
            return string.IsNullOrEmpty(status) ? null : (ImageSource)("TourneyStatus" + status);
        }
    }

    /// <summary>
    /// A UTC date and time from the server in the device's time zone
    /// </summary>
    public class UTCDateTimeToDeviceDateTimeConverterClubMTT : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime utc;
            if (value is DateTime time)
                utc = DateTime.SpecifyKind(time, DateTimeKind.Utc);
            else if (!DateTime.TryParse(System.Convert.ToString(value), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out utc))
                return System.Convert.ToString(value);
            return utc.ToLocalTime().ToString("MMM dd, yyyy hh:mm tt", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Shows a panel when the bound state names it (ControlPNLType "SITBACKPANEL", ActionType "PREPLAY")
    /// </summary>
    public class StringToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == System.Convert.ToString(parameter);
        }
    }

    /// <summary>
    /// Shows a pre-play button when the allowed actions ("F,L,R") hold its letter ("L")
    /// </summary>
    public class StringToBooleanConverter2 : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string actions = System.Convert.ToString(value);
            string action = System.Convert.ToString(parameter);
            return !string.IsNullOrEmpty(actions) && !string.IsNullOrEmpty(action) && actions.Contains(action);
        }
    }

    /// <summary>
    /// A tournament player's name: white while he has chips, grey once out
    /// </summary>
    public class WinnerTextColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConverterValue.TryGetNumber(value, out double chips) && chips > 0 ? Color.White : Color.Gray;
        }
    }

    /// <summary>
    /// A report's date and time ("MM/dd/yyyy HH:mm") as its date alone (parameter "Date") or as it is
    /// </summary>
    public class ReportDateAndTimeConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = System.Convert.ToString(value);
            return System.Convert.ToString(parameter) == "Date" && text != null ? text.Split(' ')[0] : text;
        }
    }

    /// <summary>
    /// A balance in green when won, red when lost
    /// </summary>
    public class ReportChipsColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ConverterValue.TryGetNumber(value, out double balance);
            return balance < 0 ? Color.Red : Color.Green;
        }
    }
}
