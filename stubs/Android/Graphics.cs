// Stand-in for Android.Graphics (+Drawables): colors, bitmaps that hold the image file's bytes and size (PNG pixels readable via BigGustave), and drawing types that draw nothing.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using BigGustave;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
        public Color(byte r, byte g, byte b, byte a) { _argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b, (byte)255) { }
        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a) { }
        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;
        public int ToArgb() => _argb;
        public static implicit operator int(Color c) => c._argb;
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b);
        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
        public static Color ParseColor(string colorString)
        {
            var s = colorString.TrimStart('#');
            if (s.Length == 6) s = "ff" + s;
            if (s.Length != 8) throw new Java.Lang.IllegalArgumentException("Unknown color");
            return new Color(unchecked((int)uint.Parse(s, NumberStyles.HexNumber)));
        }
        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Gray => new Color(unchecked((int)0xff888888));
        public static Color Red => new Color(unchecked((int)0xffff0000));
        public override string ToString() => "#" + ((uint)_argb).ToString("x8");
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    [Register("android/graphics/Typeface", DoNotGenerateAcw = true)]
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name) { Name = name; }
        internal string Name { get; }
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName);
        public static Typeface Default { get; } = new Typeface("sans-serif");
    }

    /// <summary>Image file facts: size of PNG/JPEG, EXIF orientation of JPEG.</summary>
    internal static class ImageInfo
    {
        public static (int w, int h) Size(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                for (int i = 2; i + 9 < b.Length;)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                    i += 2 + len;
                }
            return (0, 0);
        }

        public static int ExifOrientation(string path)
        {
            if (!File.Exists(path)) return 0;
            var b = File.ReadAllBytes(path);
            for (int i = 0; i + 10 < b.Length && i < 65536; i++)
            {
                if (b[i] != 'E' || b[i + 1] != 'x' || b[i + 2] != 'i' || b[i + 3] != 'f') continue;
                int t = i + 6; bool le = b[t] == 'I';
                int U16(int o) => le ? b[o] | (b[o + 1] << 8) : (b[o] << 8) | b[o + 1];
                int U32(int o) => le ? U16(o) | (U16(o + 2) << 16) : (U16(o) << 16) | U16(o + 2);
                int ifd = t + U32(t + 4), n = U16(ifd);
                for (int k = 0; k < n; k++) if (U16(ifd + 2 + k * 12) == 0x112) return U16(ifd + 2 + k * 12 + 8);
                return 0;
            }
            return 0;
        }
    }

    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed class Bitmap : Java.Lang.Object
    {
        Png _png;
        internal Bitmap(byte[] bytes, int width, int height) { Bytes = bytes; Width = width; Height = height; }
        internal byte[] Bytes { get; }
        public int Width { get; }
        public int Height { get; }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name) { Name = name; }
            internal string Name { get; }
            public static CompressFormat Png { get; } = new CompressFormat("PNG");
            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
            public static CompressFormat Webp { get; } = new CompressFormat("WEBP");
        }

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb8888 { get; } = new Config();
        }

        /// <summary>Writes the image file bytes the bitmap came from (format and quality are not re-encoded).</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream) { stream.Write(Bytes, 0, Bytes.Length); return true; }

        /// <summary>ARGB of a pixel: read from PNG data; 0 for other formats.</summary>
        public int GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height) throw new Java.Lang.IllegalArgumentException("x or y out of bounds");
            if (Bytes.Length < 8 || Bytes[0] != 0x89) return 0;
            var png = _png ?? (_png = Png.Open(Bytes));
            var p = png.GetPixel(x * png.Width / Width, y * png.Height / Height);
            return new Color(p.R, p.G, p.B, p.A);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var swap = m != null && Math.Abs(m.Rotation % 180) == 90;
            return new Bitmap(source.Bytes, swap ? height : width, swap ? width : height);
        }
        public static Bitmap CreateBitmap(int width, int height, Config config) => Blank(width, height);
        /// <summary>A bitmap from ARGB pixels (row by row), kept as a real PNG.</summary>
        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            var b = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) { var c = new Color(colors[y * width + x]); b.SetPixel(new Pixel(c.R, c.G, c.B, c.A, false), x, y); }
            using (var ms = new MemoryStream()) { b.Save(ms); return new Bitmap(ms.ToArray(), width, height); }
        }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.Bytes, dstWidth, dstHeight);
        public void Recycle() { }

        internal static Bitmap Blank(int width, int height)
        {
            var b = PngBuilder.Create(Math.Max(1, width), Math.Max(1, height), true);
            using (var ms = new MemoryStream()) { b.Save(ms); return new Bitmap(ms.ToArray(), width, height); }
        }
    }

    [Register("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
            public string OutMimeType { get; set; }
        }

        static Bitmap Decode(byte[] bytes, Options opts)
        {
            if (bytes == null) return null;
            var (w, h) = ImageInfo.Size(bytes);
            if (w == 0) return null;
            if (opts != null)
            {
                opts.OutWidth = w; opts.OutHeight = h; opts.OutMimeType = bytes[0] == 0x89 ? "image/png" : "image/jpeg";
                if (opts.InJustDecodeBounds) return null;
                var s = Math.Max(1, opts.InSampleSize); w /= s; h /= s;
            }
            return new Bitmap(bytes, w, h);
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            var path = Java.IO.File.ToHost(pathName);
            return File.Exists(path) ? Decode(File.ReadAllBytes(path), opts) : null;
        }
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data.Skip(offset).Take(length).ToArray(), null);
        public static Bitmap DecodeStream(Stream stream) { using (var ms = new MemoryStream()) { stream.CopyTo(ms); return Decode(ms.ToArray(), null); } }

        /// <summary>A drawable of the app: Resources/drawable*/&lt;name&gt;.png beside the app assembly or an embedded resource of that name; else a 1x1 PNG.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var name = Android.App.ActivityThread.ResourceName(id);
            if (name != null)
            {
                var file = name.Split('/')[1];
                foreach (var dir in Android.App.ActivityThread.AppFolders.Select(a => System.IO.Path.Combine(a, "Resources")).Where(Directory.Exists))
                    foreach (var d in Directory.GetDirectories(dir, name.Split('/')[0] + "*"))
                        foreach (var f in Directory.GetFiles(d, file + ".*"))
                            return Decode(File.ReadAllBytes(f), null);
                var asm = Android.App.ActivityThread.AppAssembly;
                var r = asm?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + file + ".png", StringComparison.OrdinalIgnoreCase));
                if (r != null) using (var s = asm.GetManifestResourceStream(r)) return DecodeStream(s);
            }
            return Bitmap.Blank(1, 1);
        }
    }

    [Register("android/graphics/Matrix", DoNotGenerateAcw = true)]
    public class Matrix : Java.Lang.Object
    {
        internal float Rotation { get; private set; }
        public bool PreRotate(float degrees) { Rotation += degrees; return true; }
        public bool PostRotate(float degrees) { Rotation += degrees; return true; }
    }

    [Register("android/graphics/RectF", DoNotGenerateAcw = true)]
    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    [Register("android/graphics/Path", DoNotGenerateAcw = true)]
    public class Path : Java.Lang.Object
    {
        public sealed class Direction : Java.Lang.Object { Direction() { } public static Direction Cw { get; } = new Direction(); public static Direction Ccw { get; } = new Direction(); }
        public void Reset() { }
        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir) { }
        public void Close() { }
    }

    [Register("android/graphics/Shader", DoNotGenerateAcw = true)]
    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object { TileMode() { } public static TileMode Clamp { get; } = new TileMode(); public static TileMode Mirror { get; } = new TileMode(); public static TileMode Repeat { get; } = new TileMode(); }
    }

    [Register("android/graphics/LinearGradient", DoNotGenerateAcw = true)]
    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, Shader.TileMode tile) { }
    }

    [Register("android/graphics/PorterDuff", DoNotGenerateAcw = true)]
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object { Mode() { } public static Mode SrcAtop { get; } = new Mode(); public static Mode SrcIn { get; } = new Mode(); public static Mode Multiply { get; } = new Mode(); }
    }

    [Register("android/graphics/Paint", DoNotGenerateAcw = true)]
    public class Paint : Java.Lang.Object
    {
        public bool Dither { get; set; }
        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public Shader Shader { get; private set; }
        public Shader SetShader(Shader shader) { Shader = shader; return shader; }
    }

    [Register("android/graphics/Canvas", DoNotGenerateAcw = true)]
    public class Canvas : Java.Lang.Object
    {
        public int Save() => 1;
        public void Restore() { }
        public bool ClipPath(Path path) => true;
        public void DrawPaint(Paint paint) { }
    }
}

namespace Android.Graphics.Drawables
{
    [Register("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
    public abstract class Drawable : Java.Lang.Object
    {
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetColorFilter(int color, PorterDuff.Mode mode) { }
    }

    [Register("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
    public class ColorDrawable : Drawable { public ColorDrawable(Color color) { Color = color; } public Color Color { get; } }

    [Register("android/graphics/drawable/GradientDrawable", DoNotGenerateAcw = true)]
    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public void SetColor(int argb) => Color = argb;
        public void SetColor(ColorStateList colors) => Color = colors.DefaultColor;
        public void SetStroke(int width, int color) { }
        public void SetStroke(int width, Android.Graphics.Color color) { }
        public void SetCornerRadius(float radius) { }
    }

    [Register("android/graphics/drawable/StateListDrawable", DoNotGenerateAcw = true)]
    public class StateListDrawable : Drawable { public void AddState(int[] stateSet, Drawable drawable) { } }
}
