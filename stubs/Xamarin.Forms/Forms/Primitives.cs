// Stand-in for Xamarin.Forms (not served here): value types and the string conversions XAML needs.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public struct Color
    {
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        readonly bool isSet;

        public Color(double r, double g, double b, double a = 1)
        {
            R = r; G = g; B = b; A = a; isSet = true;
        }

        /// <summary>
        /// Default is the zeroed struct here, so R, G, B and A read 0, where Xamarin.Forms gives -1
        /// for each.
        /// </summary>
        public static Color Default => default(Color);
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = FromHex("#FF0000");
        public static readonly Color Green = FromHex("#008000");
        public static readonly Color Yellow = FromHex("#FFFF00");
        public static readonly Color Gray = FromHex("#808080");
        public static readonly Color DarkSlateGray = FromHex("#2F4F4F");
        public static readonly Color FloralWhite = FromHex("#FFFAF0");
        public static readonly Color WhiteSmoke = FromHex("#F5F5F5");

        public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        public static Color FromHex(string hex)
        {
            // Xamarin.Forms does not trim, reads a non-hex digit as 0 and returns Color.Default
            // for a length other than 3, 4, 6 or 8; here bad digits, or more than eight of them,
            // throw. Example: "#F80" becomes "FF8800", gains alpha FF, and gives R 255, G 136, B
            // 0, A 255.
            hex = hex.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6)
                v |= 0xFF000000;
            return FromRgba((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF), (int)(v >> 24));
        }

        public string ToHex() => isSet ? string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)(A * 255), (int)(R * 255), (int)(G * 255), (int)(B * 255)) : "Default";

        /// <summary>
        /// Xamarin.Forms' ToString lists A, R, G, B, hue, saturation and luminosity; here it is the
        /// #AARRGGBB hex, or "Default" when the color is unset.
        /// </summary>
        public override string ToString() => ToHex();

        internal static Color Parse(string text)
        {
            text = text.Trim();
            if (text.StartsWith("#"))
                return FromHex(text);
            // Xamarin.Forms has every named color as a field and also reads rgb() and hsl() forms;
            // here, names outside the few fields above come from System.Drawing.Color, and those
            // forms throw FormatException.
            var field = typeof(Color).GetField(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null)
                return (Color)field.GetValue(null);
            var named = typeof(System.Drawing.Color).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named == null)
                throw new FormatException("Cannot convert \"" + text + "\" into Color");
            var c = (System.Drawing.Color)named.GetValue(null);
            return FromRgba(c.R, c.G, c.B, c.A);
        }
    }

    public struct Thickness
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public static implicit operator Thickness(double uniform) => new Thickness(uniform);

        internal static Thickness Parse(string text)
        {
            var p = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // Three values fail here with IndexOutOfRangeException, and five or more are cut to
            // four, while Xamarin.Forms' converter throws InvalidOperationException for any count
            // but 1, 2 or 4.
            return p.Length == 1 ? new Thickness(p[0]) : p.Length == 2 ? new Thickness(p[0], p[1]) : new Thickness(p[0], p[1], p[2], p[3]);
        }
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        /// <summary>
        /// No check on value here, unlike Xamarin.Forms, which throws ArgumentException for a
        /// negative or NaN length.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);
        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public bool IsAuto => GridUnitType == GridUnitType.Auto;

        public static implicit operator GridLength(double value) => new GridLength(value);

        internal static GridLength Parse(string text)
        {
            text = text.Trim();
            if (text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                return Auto;
            if (text.EndsWith("*"))
                return new GridLength(text.Length == 1 ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
            return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
        }

        public override string ToString() => GridUnitType == GridUnitType.Auto ? "Auto" : Value.ToString(CultureInfo.InvariantCulture) + (IsStar ? "*" : "");
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill
    }

    public struct LayoutOptions
    {
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }

        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public enum FlowDirection
    {
        MatchParent,
        LeftToRight,
        RightToLeft
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal
    }

    public enum Aspect
    {
        AspectFit,
        AspectFill,
        Fill
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large
    }

    public class ImageSource
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };
        /// <summary>
        /// Only schemes starting with "http" become a UriImageSource here; Xamarin.Forms takes any
        /// absolute address that is not a file URI.
        /// </summary>
        public static implicit operator ImageSource(string source) => source == null ? null : Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http") ? FromUri(uri) : FromFile(source);
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
        /// <summary>
        /// Xamarin.Forms prefixes this text with "File: " (and UriImageSource's with "Uri: "); here
        /// the bare value is given.
        /// </summary>
        public override string ToString() => File;
        public override bool Equals(object obj) => obj is FileImageSource f && f.File == File;
        public override int GetHashCode() => (File ?? "").GetHashCode();
    }

    public sealed class UriImageSource : ImageSource
    {
        public Uri Uri { get; set; }
        public override string ToString() => Uri?.ToString();
    }

    public class Easing
    {
        readonly Func<double, double> function;

        public Easing(Func<double, double> easingFunc)
        {
            function = easingFunc;
        }

        public double Ease(double v) => function(v);

        public static readonly Easing Linear = new Easing(x => x);
        public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI * 0.5));
        public static readonly Easing SinIn = new Easing(x => 1.0 - Math.Cos(x * Math.PI * 0.5));
        public static readonly Easing SinInOut = new Easing(x => -Math.Cos(Math.PI * x) / 2.0 + 0.5);
        public static readonly Easing CubicIn = new Easing(x => x * x * x);
        public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1.0, 3.0) + 1.0);
        public static readonly Easing CubicInOut = new Easing(x => x < 0.5 ? Math.Pow(x * 2.0, 3.0) / 2.0 : (Math.Pow((x - 1) * 2.0, 3.0) + 2.0) / 2.0);
        public static readonly Easing BounceOut = new Easing(x => 1 - Math.Abs(Math.Cos(x * Math.PI * 2) * (1 - x)));
        public static readonly Easing BounceIn = new Easing(x => Math.Abs(Math.Cos((1 - x) * Math.PI * 2) * x));
        public static readonly Easing SpringIn = new Easing(x => x * x * ((1.70158 + 1) * x - 1.70158));
        public static readonly Easing SpringOut = new Easing(x => (x - 1) * (x - 1) * ((1.70158 + 1) * (x - 1) + 1.70158) + 1);
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>Converts XAML strings and bound values to a property's type.</summary>
    public static class TypeConversion
    {
        public static object ConvertTo(object value, Type type)
        {
            if (type == null || type == typeof(object))
                return value;
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            var under = Nullable.GetUnderlyingType(type) ?? type;
            var text = value as string;
            if (text != null)
            {
                if (under == typeof(string))
                    return text;
                if (under.IsEnum)
                    return Enum.Parse(under, text.Trim(), true);
                if (under == typeof(Color))
                    return Color.Parse(text);
                if (under == typeof(Thickness))
                    return Thickness.Parse(text);
                if (under == typeof(GridLength))
                    return GridLength.Parse(text);
                var named = under.GetField(text.Trim(), BindingFlags.Public | BindingFlags.Static);
                if (named != null && named.FieldType == under)
                    return named.GetValue(null);
                if (under == typeof(ImageSource))
                    return (ImageSource)text;
                if (under == typeof(Type))
                    return Type.GetType(text);
                if (under == typeof(double) && Enum.IsDefined(typeof(NamedSize), text.Trim()) && Enum.TryParse(text, out NamedSize size))
                    return Device.GetNamedSize(size, typeof(Label));
                var implicitOp = under.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == under && m.GetParameters()[0].ParameterType == typeof(string));
                if (implicitOp != null)
                    return implicitOp.Invoke(null, new object[] { text });
                return System.Convert.ChangeType(text.Trim(), under, CultureInfo.InvariantCulture);
            }
            if (under == typeof(string))
                return value.ToString();
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(under) && !under.IsEnum)
                return System.Convert.ChangeType(value, under, CultureInfo.InvariantCulture);
            var op = under.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == under && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (op != null)
                return op.Invoke(null, new[] { value });
            return value;
        }
    }
}

namespace Xamarin.Forms
{
    public abstract class TypeConverter
    {
        public abstract object ConvertFromInvariantString(string value);
    }

    public sealed class GridLengthTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => GridLength.Parse(value);
    }

    public sealed class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => (ImageSource)value;
    }

    public sealed class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => Color.Parse(value);
    }

    public sealed class FontAttributesConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => Enum.Parse(typeof(FontAttributes), value, true);
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
    }
}
