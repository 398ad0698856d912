/*
 * Measures and draws text on SkiaSharp canvases using HarfBuzz shaping. DrawShapedCenterText
 * measures the text with MeasureTextShaped and places it about the canvas origin. In right-to-left
 * UI languages it first reverses every word made only of Roboto-renderable characters. A character
 * counts as right-to-left whenever Roboto cannot render it.
 */
using System.Linq;
using ByMeLib.Resx;
using HarfBuzzSharp;
using SkiaSharp;
using SkiaSharp.HarfBuzz;
using Swordfish.NET.General;

namespace Widgets.Common
{
    /// <summary>
    /// Text shaping helpers for SkiaSharp canvases
    /// </summary>
    public static class SkiaExtensions
    {
        /// <summary>
        /// Shapes the text with HarfBuzz, adds up the glyph advances, and converts font units to
        /// pixels. A new blob, face, font and buffer are built from the typeface stream on every
        /// call.
        /// </summary>
        public static float MeasureTextShaped(this SKPaint paint, string text)
        {
            using (Blob blob = paint.Typeface.OpenStream().ToHarfBuzzBlob())
            using (Face face = new Face(blob, 0))
            using (Font font = new Font(face))
            using (Buffer buffer = new Buffer())
            {
                buffer.AddUtf16(text);
                buffer.GuessSegmentProperties();
                font.Shape(buffer);

                font.GetScale(out int xScale, out _);
                // Example: if xScale is 2048 and TextSize is 16, a total advance of 10240 gives 80
                // pixels.
                float scale = paint.TextSize / xScale;

                return buffer.GlyphPositions.Sum(x => x.XAdvance) * scale;
            }
        }

        public static void UsedOnlyForAOTCodeGeneration()
        {
            SKBitmap bitmap = null;
            SKShaper shaper = null;
            SKPaint paint = null;
            new SKCanvas(bitmap).DrawShapedText(shaper, null, 0f, 0f, paint);
        }

        public static void DrawShapedCenterText(this SKCanvas canvas, string text, float y, SKPaint paint)
        {
            // Null or empty text draws nothing and skips the measuring.
            if (string.IsNullOrEmpty(text))
                return;

            //In right to left languages reverse the words made only of left to right characters
            if (Languages.CurrentLanguage.TextInfo.IsRightToLeft && HasRTLChars(text))
            {
                // Splitting on single spaces keeps repeated spaces as empty words, so the spacing
                // survives the rejoin.
                text = string.Join(" ", text.Split(' ').Select(ReverseIfLTROnly));
            }

            // Text starts at minus width/2.1 from the origin of the current transform. For a
            // 210-pixel width it starts at x = -100.
            canvas.DrawShapedText(text, -paint.MeasureTextShaped(text) / 2.1f, y, paint);
        }

        private static string ReverseIfLTROnly(string word)
        {
            if (HasOnlyLTRChars(word))
                return string.Join("", word.Reverse());

            return word;
        }

        private static bool HasRTLChars(string val)
        {
            return val.Any(c => !LazySingleton<ByMeFontManager>.Instance.CanBeRenderedWithRoboto(c));
        }

        private static bool HasOnlyLTRChars(string val)
        {
            return val.All(c => LazySingleton<ByMeFontManager>.Instance.CanBeRenderedWithRoboto(c));
        }
    }
}
