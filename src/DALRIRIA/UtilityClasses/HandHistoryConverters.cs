using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// Cards of the hand history: a card number (0-51, rank then suit) or code ("Ah") as its image ("CardAh")
    /// </summary>
    public class CardConverter : OneWayConverter
    {
        public static string CardImage(object card)
        {
            string code = System.Convert.ToString(card, CultureInfo.InvariantCulture)?.Trim();
            if (string.IsNullOrEmpty(code))
                return null;
            if (long.TryParse(code, out long number))
                code = "23456789TJQKA"[(int)(number % 13)].ToString() + "cdhs"[(int)(number / 13 % 4)];
            return "Card" + code;
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string image = CardImage(value);
            return image == null ? null : (ImageSource)image;
        }
    }

    /// <summary>
    /// A card of a list of cards ("Ah,Kd,7c"): the one at the parameter's index as its image; none past the end or for text that is not cards
    /// </summary>
    public class HandVisualizerWinCards : OneWayConverter
    {
        public static string[] Cards(object value)
        {
            var cards = (System.Convert.ToString(value) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray();
            return cards.All(c => c.Length == 2 && "23456789TJQKA".Contains(c[0]) && "cdhs".Contains(c[1])) ? cards : new string[0];
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cards = Cards(value);
            int index = System.Convert.ToInt32(parameter);
            return index < cards.Length ? new CardConverter().Convert(cards[index], targetType, null, culture) : null;
        }
    }

    /// <summary>
    /// Shows the card place at the parameter's index when the list has a card there
    /// </summary>
    public class HandVisualizerWinCardsVisibility : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(parameter) < HandVisualizerWinCards.Cards(value).Length;
        }
    }

    /// <summary>
    /// The text of a street: shown when it is not cards (the hand's strength, "Two Pair")
    /// </summary>
    public class HHHandStrength : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace(System.Convert.ToString(value)) && HandVisualizerWinCards.Cards(value).Length == 0;
        }
    }

    /// <summary>
    /// A street (0 pre-flop, 1 flop, 2 turn, 3 river, 4 showdown) by its name
    /// </summary>
    public class HHGameStatus : OneWayConverter
    {
        static readonly string[] Streets = { "Pre-Flop", "Flop", "Turn", "River", "Showdown" };

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConverterValue.TryGetNumber(value, out double street) && street >= 0 && street < Streets.Length ? Streets[(int)street] : System.Convert.ToString(value);
        }
    }

    /// <summary>
    /// Hidden on the street of the parameter (pre-flop, "0")
    /// </summary>
    public class HHHidePreflop : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToString(value) != System.Convert.ToString(parameter);
        }
    }

    /// <summary>
    /// The player's place at the table (D, SB, BB) as its icon
    /// </summary>
    public class HHPlayerPosition : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string position = System.Convert.ToString(value);
            return string.IsNullOrEmpty(position) ? null : (ImageSource)("HHPosition" + position);
        }
    }

    /// <summary>
    /// The player's action (FOLD, CALL, RAISE, WIN ...) as its icon
    /// </summary>
    public class HHPlayerAction : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string action = System.Convert.ToString(value);
            return string.IsNullOrEmpty(action) ? null : (ImageSource)("HHAction" + action);
        }
    }

    /// <summary>
    /// The winner's row in gold, the others in white
    /// </summary>
    public class HHWinnerTextColor : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToString(value) == "WIN" ? Color.FromHex("#F5C518") : Color.White;
        }
    }

    /// <summary>
    /// The offset of a hole card (the parameter, 1 to 7) in the fan of the hand's cards (their count is the value)
    /// </summary>
    public class HHCardPOSX : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ConverterValue.TryGetNumber(value, out double count);
            return (System.Convert.ToInt32(parameter) - 1) * AnimationCLS.CardWidth * (count > 4 ? 0.4 : 0.6);
        }
    }
}
