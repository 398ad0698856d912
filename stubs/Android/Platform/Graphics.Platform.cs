// Stand-in for the Android host (Mono.Android): Android.Graphics as the renderers and annotations
// use it. Colours are real ARGB values; painting records what would be drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    public partial struct Color
    {
        private readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public Color(int r, int g, int b, int a) { _argb = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF); }
        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;
        public int ToArgb() => _argb;
        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static explicit operator int(Color color) => color._argb;

        /// <summary>Reads "#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.Trim() ?? throw new ArgumentNullException(nameof(colorString));
            if (!s.StartsWith("#") || (s.Length != 7 && s.Length != 9)) throw new ArgumentException("Unknown color", nameof(colorString));
            var value = uint.Parse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (s.Length == 7) value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public override string ToString() => $"#{_argb:X8}";
    }

    public partial class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public partial class Point : Java.Lang.Object
    {
        public Point(int x, int y) { X = x; Y = y; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public partial class PointF : Java.Lang.Object
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public partial class PathEffect : Java.Lang.Object { }

    public partial class Shader : Java.Lang.Object
    {
        public sealed partial class TileMode : Java.Lang.Object
        {
            private TileMode() { }
            public static readonly TileMode Clamp = new TileMode();
            public static readonly TileMode Repeat = new TileMode();
            public static readonly TileMode Mirror = new TileMode();
        }
    }

    public partial class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        { X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; Colors = colors; Positions = positions; }
        public float X0 { get; } public float Y0 { get; } public float X1 { get; } public float Y1 { get; }
        public int[] Colors { get; }
        public float[] Positions { get; }
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public sealed partial class Mode : Java.Lang.Object
        {
            private Mode() { }
            public static readonly Mode Multiply = new Mode();
            public static readonly Mode SrcIn = new Mode();
        }
    }

    public partial class Paint : Java.Lang.Object
    {
        public sealed partial class Style : Java.Lang.Object
        {
            private Style() { }
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
            public static readonly Style FillAndStroke = new Style();
        }

        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; } = 14f;
        public Style PaintStyle { get; private set; } = Style.Fill;
        public PathEffect PathEffect { get; private set; }
        public Shader Shader { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;
        public PathEffect SetPathEffect(PathEffect effect) => PathEffect = effect;
        public Shader SetShader(Shader shader) => Shader = shader;

        /// <summary>Width at a fixed advance per character (0.55 of the text size); height one text size.</summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
            => bounds.Set(0, -(int)Math.Ceiling(TextSize), (int)Math.Ceiling(MeasureText(text.Substring(start, end - start))), 0);
    }

    public partial class Path : Java.Lang.Object
    {
        public List<PointF> Points { get; } = new List<PointF>();
        public void MoveTo(float x, float y) => Points.Add(new PointF(x, y));
        public void LineTo(float x, float y) => Points.Add(new PointF(x, y));
    }

    public partial class Canvas : Java.Lang.Object
    {
        public int SaveCount { get; private set; }
        public List<(Path Path, Paint Paint)> DrawnPaths { get; } = new List<(Path, Paint)>();
        public int Save() => ++SaveCount;
        public void Restore() => SaveCount--;
        public void DrawPath(Path path, Paint paint) => DrawnPaths.Add((path, paint));
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        public Drawable(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
        public Color? ColorFilter { get; private set; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
        public void ClearColorFilter() => ColorFilter = null;
    }
}
