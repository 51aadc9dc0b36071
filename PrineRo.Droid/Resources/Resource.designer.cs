// Resource ids of Resources/ (what the Android build generates as Resource.designer.cs).
[assembly: global::Android.Runtime.ResourceDesignerAttribute("PrineRo.Droid.Resource", IsApplication = true)]

namespace PrineRo.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int applogo = 0x7F020000;
            public const int Logo = 0x7F020001;
        }

        public partial class Id
        {
            public const int sliding_tabs = 0x7F030000;
            public const int toolbar = 0x7F030001;
        }

        public partial class Layout
        {
            public const int Tabbar = 0x7F040000;
            public const int Toolbar = 0x7F040001;
        }

        public partial class String
        {
            public const int app_name = 0x7F050000;
        }

        public partial class Style
        {
            public const int AppTheme = 0x7F060000;
            public const int AppTheme_NoTheme = 0x7F060001;
        }

        public partial class Xml
        {
            public const int file_paths = 0x7F070000;
        }
    }
}
