// Stand-in for Plugin.Iconize (IconLabel, IconImage, Iconize.With, FontAwesome modules): icon controls are a Label/Image holding the glyph text; nothing is drawn.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public interface IIconModule { string FontFamily { get; } }

    public static class Iconize
    {
        public static IList<IIconModule> Modules { get; } = new List<IIconModule>();
        public static void With(IIconModule module) { if (!Modules.Contains(module)) Modules.Add(module); }
    }

    public class IconLabel : Label { }

    public class IconImage : Image
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage), null);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default);
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(IconImage), 0.0);

        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public double IconSize { get => (double)GetValue(IconSizeProperty); set => SetValue(IconSizeProperty, value); }
    }
}

namespace Plugin.Iconize.Fonts
{
    public class FontAwesomeRegularModule : IIconModule { public string FontFamily => "FontAwesome5Regular"; }
}
