// Stand-in for Xamarin.Forms (value types): Color, Thickness, LayoutOptions, Rectangle, Size, Point, GridLength, fonts and enums.
using System;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms
{
    public struct Color : IEquatable<Color>
    {
        readonly int _mode; // 0 default, 1 rgb
        public Color(double r, double g, double b, double a)
        {
            _mode = 1; R = Clamp(r); G = Clamp(g); B = Clamp(b); A = Clamp(a);
        }
        public Color(double r, double g, double b) : this(r, g, b, 1) { }
        public Color(double value) : this(value, value, value, 1) { }
        static double Clamp(double v) => v < 0 ? 0 : v > 1 ? 1 : v;

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        public bool IsDefault => _mode == 0;

        public static Color Default => default;
        public static Color Accent { get; set; } = FromHex("#ff33b5e5");

        public static Color FromRgba(double r, double g, double b, double a) => new Color(r, g, b, a);
        public static Color FromRgb(double r, double g, double b) => new Color(r, g, b, 1);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255d, g / 255d, b / 255d, a / 255d);
        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);
        public static Color FromUint(uint argb) => FromRgba((int)((argb >> 16) & 0xff), (int)((argb >> 8) & 0xff), (int)(argb & 0xff), (int)(argb >> 24));

        public static Color FromHex(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex)) return Default;
            var h = hex.Trim().TrimStart('#');
            int P(int i, int n) => int.Parse(h.Substring(i, n), NumberStyles.HexNumber);
            int D(int i) { var c = P(i, 1); return c * 16 + c; }
            try
            {
                switch (h.Length)
                {
                    case 3: return FromRgb(D(0), D(1), D(2));
                    case 4: return FromRgba(D(1), D(2), D(3), D(0));
                    case 6: return FromRgb(P(0, 2), P(2, 2), P(4, 2));
                    case 8: return FromRgba(P(2, 2), P(4, 2), P(6, 2), P(0, 2));
                }
            }
            catch (FormatException) { }
            return Default;
        }

        public static bool IsValidHex(string hex) => !FromHex(hex).IsDefault;

        public static Color FromHsla(double h, double s, double l, double a = 1)
        {
            double r = l, g = l, b = l;
            if (s != 0)
            {
                double t2 = l < .5 ? l * (1 + s) : l + s - l * s, t1 = 2 * l - t2;
                double Hue(double t) { if (t < 0) t += 1; if (t > 1) t -= 1; return t < 1 / 6d ? t1 + (t2 - t1) * 6 * t : t < .5 ? t2 : t < 2 / 3d ? t1 + (t2 - t1) * (2 / 3d - t) * 6 : t1; }
                r = Hue(h + 1 / 3d); g = Hue(h); b = Hue(h - 1 / 3d);
            }
            return new Color(r, g, b, a);
        }

        void ToHsl(out double h, out double s, out double l)
        {
            double max = Math.Max(R, Math.Max(G, B)), min = Math.Min(R, Math.Min(G, B));
            l = (max + min) / 2; h = s = 0;
            if (max == min) return;
            var d = max - min;
            s = l > .5 ? d / (2 - max - min) : d / (max + min);
            h = max == R ? (G - B) / d + (G < B ? 6 : 0) : max == G ? (B - R) / d + 2 : (R - G) / d + 4;
            h /= 6;
        }

        public double Hue { get { ToHsl(out var h, out _, out _); return h; } }
        public double Saturation { get { ToHsl(out _, out var s, out _); return s; } }
        public double Luminosity { get { ToHsl(out _, out _, out var l); return l; } }
        public Color WithHue(double hue) => FromHsla(hue, Saturation, Luminosity, A);
        public Color WithSaturation(double saturation) => FromHsla(Hue, saturation, Luminosity, A);
        public Color WithLuminosity(double luminosity) => FromHsla(Hue, Saturation, luminosity, A);
        public Color AddLuminosity(double delta) => FromHsla(Hue, Saturation, Luminosity + delta, A);
        public Color MultiplyAlpha(double alpha) => new Color(R, G, B, A * alpha);

        public string ToHex() => $"#{(int)Math.Round(A * 255):X2}{(int)Math.Round(R * 255):X2}{(int)Math.Round(G * 255):X2}{(int)Math.Round(B * 255):X2}";

        public bool Equals(Color o) => _mode == o._mode && (_mode == 0 || (R == o.R && G == o.G && B == o.B && A == o.A));
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => (R, G, B, A, _mode).GetHashCode();
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        public override string ToString() => IsDefault ? "Default" : ToHex();

        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color Blue = FromRgb(0, 0, 255);
        public static readonly Color Yellow = FromRgb(255, 255, 0);
        public static readonly Color Purple = FromRgb(128, 0, 128);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color LightGray = FromRgb(211, 211, 211);
        public static readonly Color DeepSkyBlue = FromRgb(0, 191, 255);
    }

    public struct Thickness : IEquatable<Thickness>
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double HorizontalThickness => Left + Right;
        public double VerticalThickness => Top + Bottom;
        public bool IsDefault => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;
        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);
        public static implicit operator Thickness(Size size) => new Thickness(size.Width, size.Height);
        public bool Equals(Thickness o) => Left == o.Left && Top == o.Top && Right == o.Right && Bottom == o.Bottom;
        public override bool Equals(object obj) => obj is Thickness t && Equals(t);
        public override int GetHashCode() => (Left, Top, Right, Bottom).GetHashCode();
        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);
        public static Thickness Parse(string s)
        {
            var p = s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
            if (p.Length != 1 && p.Length != 2 && p.Length != 4) throw new FormatException("expected 1, 2 or 4 numbers");
            return p.Length == 1 ? new Thickness(p[0]) : p.Length == 2 ? new Thickness(p[0], p[1]) : new Thickness(p[0], p[1], p[2], p[3]);
        }
        public override string ToString() => $"{Left},{Top},{Right},{Bottom}";
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
        public bool Equals(LayoutOptions o) => Alignment == o.Alignment && Expands == o.Expands;
        public override bool Equals(object obj) => obj is LayoutOptions l && Equals(l);
        public override int GetHashCode() => ((int)Alignment, Expands).GetHashCode();
        public override string ToString() => Alignment + (Expands ? "AndExpand" : "");
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
        public static readonly Size Zero = new Size(0, 0);
        public bool IsZero => Width == 0 && Height == 0;
        public override string ToString() => $"{{Width={Width} Height={Height}}}";
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public static readonly Point Zero = new Point(0, 0);
        public double Distance(Point o) => Math.Sqrt((X - o.X) * (X - o.X) + (Y - o.Y) * (Y - o.Y));
        public override string ToString() => $"{{X={X} Y={Y}}}";
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rectangle(Point loc, Size sz) : this(loc.X, loc.Y, sz.Width, sz.Height) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left => X;
        public double Top => Y;
        public double Right => X + Width;
        public double Bottom => Y + Height;
        public Size Size => new Size(Width, Height);
        public Point Location => new Point(X, Y);
        public Point Center => new Point(X + Width / 2, Y + Height / 2);
        public static readonly Rectangle Zero = default;
        public bool Contains(Point p) => p.X >= X && p.X <= Right && p.Y >= Y && p.Y <= Bottom;
        public override string ToString() => $"{{X={X} Y={Y} Width={Width} Height={Height}}}";
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
        public static GridLength Parse(string s)
        {
            s = s.Trim();
            if (s.Equals("auto", StringComparison.OrdinalIgnoreCase)) return Auto;
            if (s.EndsWith("*")) { var n = s.TrimEnd('*'); return new GridLength(n.Trim().Length == 0 ? 1 : double.Parse(n, NumberStyles.Float, CultureInfo.InvariantCulture), GridUnitType.Star); }
            return new GridLength(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), GridUnitType.Absolute);
        }
        public override string ToString() => IsAuto ? "Auto" : IsStar ? Value + "*" : Value.ToString(CultureInfo.InvariantCulture);
    }

    [Flags] public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    [Flags] public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }
    public enum TextAlignment { Start, Center, End }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum NamedSize { Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption }
    public enum TextTransform { None, Default, Lowercase, Uppercase }
    public enum ReturnType { Default, Done, Go, Next, Search, Send }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum ScrollToPosition { MakeVisible, Start, Center, End }
    public enum StackOrientation { Vertical, Horizontal }
    public enum SeparatorVisibility { Default, None }
    public enum ListViewCachingStrategy { RetainElement, RecycleElement, RecycleElementAndDataTemplate }
    public enum ToolbarItemOrder { Default, Primary, Secondary }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum KeyboardFlags { None = 0, CapitalizeSentence = 1, Spellcheck = 2, Suggestions = 4, CapitalizeWord = 8, CapitalizeCharacter = 16, CapitalizeNone = 32, All = -1 }

    public struct Font
    {
        public string FontFamily { get; private set; }
        public double FontSize { get; private set; }
        public NamedSize NamedSize { get; private set; }
        public FontAttributes FontAttributes { get; private set; }
        public bool IsDefault => FontFamily == null && FontSize == 0 && NamedSize == NamedSize.Default && FontAttributes == FontAttributes.None;
        public static Font Default => default;
        public static Font OfSize(string name, double size) => new Font { FontFamily = name, FontSize = size };
        public static Font OfSize(string name, NamedSize size) => new Font { FontFamily = name, NamedSize = size };
        public static Font SystemFontOfSize(double size) => new Font { FontSize = size };
        public static Font SystemFontOfSize(NamedSize size) => new Font { NamedSize = size };
        public static Font SystemFontOfSize(double size, FontAttributes attributes) => new Font { FontSize = size, FontAttributes = attributes };
        public static Font SystemFontOfSize(NamedSize size, FontAttributes attributes) => new Font { NamedSize = size, FontAttributes = attributes };
        public static Font BoldSystemFontOfSize(double size) => new Font { FontSize = size, FontAttributes = FontAttributes.Bold };
        public Font WithSize(double size) => new Font { FontFamily = FontFamily, FontSize = size, FontAttributes = FontAttributes };
        public Font WithAttributes(FontAttributes attributes) => new Font { FontFamily = FontFamily, FontSize = FontSize, NamedSize = NamedSize, FontAttributes = attributes };
    }
}
