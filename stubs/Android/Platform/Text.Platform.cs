// Stand-in for the Android host (Mono.Android): Android.Text as the HTML labels and the ellipsizing
// text view use it. HTML is read into plain text; layouts break lines by a fixed advance per
// character (0.55 of the text size), which is all the project measures with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public partial interface ISpanned : ICharSequence { }
    public partial interface ISpannable : ISpanned { }

    public partial interface IInputFilter : Android.Runtime.IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    [Flags]
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, TextVariationPassword = 0x80, TextFlagNoSuggestions = 0x80000 }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    /// <summary>Text kept as a plain string; spans are not modelled.</summary>
    public partial class SpannableStringBuilder : Java.Lang.Object, ISpannable
    {
        private readonly string _text;
        public SpannableStringBuilder(ICharSequence text) { _text = text?.ToString() ?? ""; }
        public SpannableStringBuilder(string text) { _text = text ?? ""; }
        public char CharAt(int index) => _text[index];
        public int Length() => _text.Length;
        public override string ToString() => _text;
    }

    public static partial class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>Line breaks and paragraphs become new lines, other tags are dropped, entities decoded.</summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return new SpannableStringBuilder(WebUtility.HtmlDecode(text).TrimEnd('\n'));
        }
    }

    public partial class TextPaint : Android.Graphics.Paint { }

    public static partial class TextUtils
    {
        public sealed partial class TruncateAt : Java.Lang.Object
        {
            private TruncateAt(string name) { Name = name; }
            public string Name { get; }
            public static readonly TruncateAt Start = new TruncateAt("START");
            public static readonly TruncateAt Middle = new TruncateAt("MIDDLE");
            public static readonly TruncateAt End = new TruncateAt("END");
            public static readonly TruncateAt Marquee = new TruncateAt("MARQUEE");
            public static TruncateAt ValueOf(string name) => new[] { Start, Middle, End, Marquee }.First(t => t.Name == name);
            public override string ToString() => Name;
        }

        public static string Substring(ICharSequence source, int start, int end) => source.ToString().Substring(start, end - start);
        public static string Concat(params string[] text) => string.Concat(text);
        public static ICharSequence ConcatFormatted(params ICharSequence[] text) => new SpannableStringBuilder(string.Concat(System.Linq.Enumerable.Select(text, t => t?.ToString())));
        public static void CopySpansFrom(ISpanned source, int start, int end, Java.Lang.Class kind, ISpannable dest, int destoff) { }
    }

    public abstract partial class Layout : Java.Lang.Object
    {
        public sealed partial class Alignment : Java.Lang.Object
        {
            private Alignment() { }
            public static readonly Alignment AlignNormal = new Alignment();
            public static readonly Alignment AlignOpposite = new Alignment();
            public static readonly Alignment AlignCenter = new Alignment();
        }

        protected readonly List<int> LineEnds = new List<int>();
        protected float LineHeight;
        public int LineCount => LineEnds.Count;
        /// <summary>As on Android, a line past the last one has no end: the lookup throws.</summary>
        public int GetLineEnd(int line)
            => line < LineEnds.Count ? LineEnds[System.Math.Max(line, 0)] : throw new Java.Lang.ArrayIndexOutOfBoundsException($"length={LineEnds.Count}; index={line}");
        public int GetLineBottom(int line) => (int)System.Math.Ceiling((line + 1) * LineHeight);
    }

    /// <summary>Breaks the text into lines at spaces (or anywhere, for a word longer than the width).</summary>
    public partial class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            LineHeight = paint.TextSize * 1.2f * spacingmult + spacingadd;
            var advance = paint.TextSize * 0.55f;
            int perLine = width <= 0 || advance <= 0 ? int.MaxValue : System.Math.Max(1, (int)(width / advance));
            var text = source ?? "";
            int pos = 0;
            if (text.Length == 0) { LineEnds.Add(0); return; }
            while (pos < text.Length)
            {
                int newline = text.IndexOf('\n', pos);
                int limit = perLine == int.MaxValue ? text.Length : (int)System.Math.Min((long)pos + perLine, text.Length);
                if (newline >= 0 && newline < limit) { LineEnds.Add(newline + 1); pos = newline + 1; continue; }
                if (limit >= text.Length) { LineEnds.Add(text.Length); break; }
                int space = text.LastIndexOf(' ', limit, limit - pos);
                int end = space > pos ? space + 1 : limit;
                LineEnds.Add(end);
                pos = end;
            }
        }
    }
}

namespace Android.Text.Method
{
    public partial interface IKeyListener : Android.Runtime.IJavaObject { }

    public partial class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        private DigitsKeyListener(string accepted) { Accepted = accepted; }
        public string Accepted { get; }
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
    }
}

