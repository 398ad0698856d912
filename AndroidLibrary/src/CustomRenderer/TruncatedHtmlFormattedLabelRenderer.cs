/*
 * Renders TruncatedHtmlFormattedLabel with EllipsizingTextView, a TextView that does its own
 * truncation. The renderer converts the label's HTML to spanned text, copies font size, line
 * limits and line-break mode, and applies right gravity for right-to-left languages. The view
 * keeps the full text and marks itself stale whenever text, line limit, size or padding change. On
 * the next Draw, an ellipsize strategy chosen from the Ellipsize property measures the text with a
 * StaticLayout and cuts it at word boundaries to fit. The view then sets the shortened text
 * without losing the stored original and notifies listeners when the ellipsized state flips.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidLibrary.CustomRenderer;
using ByMeLib.Resx;
using Comm.Common;
using Comm.Log;
using Java.Lang;
using Java.Util.Regex;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Text.StaticLayout;
using Layout = Android.Text.Layout;
using LineBreakMode = Xamarin.Forms.LineBreakMode;
using Object = Java.Lang.Object;
using String = Java.Lang.String;
using Widgets.Common;


[assembly: ExportRenderer(typeof(Widgets.Common.TruncatedHtmlFormattedLabel), typeof(TruncatedHtmlFormattedLabelRenderer))]
namespace AndroidLibrary.CustomRenderer
{
    public class TruncatedHtmlFormattedLabelRenderer : ViewRenderer<Widgets.Common.TruncatedHtmlFormattedLabel, EllipsizingTextView>
    {
        /// <summary>
        /// Put in front of the label text by GetText when the current language is right-to-left.
        /// </summary>
        private const string _rtlMarkUnicode = "\u200F";

        /// <summary>
        /// Kept so the native view is created only once across element changes.
        /// </summary>
        private EllipsizingTextView _control;

        public TruncatedHtmlFormattedLabelRenderer(Context context) :
            base(context)
        { }

        public TruncatedHtmlFormattedLabelRenderer(IntPtr handle, JniHandleOwnership transfer)
        { }

        protected override EllipsizingTextView CreateNativeControl() =>
            new EllipsizingTextView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Widgets.Common.TruncatedHtmlFormattedLabel> e)
        {
            base.OnElementChanged(e);

            // Runs before the Element null check, so a native control exists even while the
            // element is being detached.
            if (_control == null)
            {
                _control = CreateNativeControl();
                SetNativeControl(_control);
            }
            if (Element == null)
                return;

            if (Control != null)
            {
                // Setting text here stores it as the view's full text and marks the view stale;
                // truncation happens at the next Draw.
                Control.SetText(GetText(Element), TextView.BufferType.Spannable);
                Control.TextSize = (float)Element.FontSize;

                // Single-line mode ignores LineBreakMode and always truncates at the end. The
                // Ellipsize setter routes End to EllipsizeEndStrategy.
                if (Element.IsSingleLine)
                {
                   Control.SetSingleLine(true);
                   Control.Ellipsize = TextUtils.TruncateAt.End;
                   
                }
                else
                {
                    Control.SetSingleLine(false);
                    // Sets the limit that the ellipsize strategies read through MaxLines;
                    // SetLineBreakMode then picks the strategy.
                    Control?.SetMaxLines(Element.MaxLines);
                    SetLineBreakMode();
                }
                
                // Languages.CurrentLanguage is read here without a null check.
                if (Languages.CurrentLanguage.TextInfo.IsRightToLeft && Element?.HorizontalTextAlignment != Xamarin.Forms.TextAlignment.Center)
                    Control.Gravity = GravityFlags.Right;
            }
        }

        /// <summary>
        /// Only text, MaxLines, LineBreakMode and FontSize changes are forwarded to the native
        /// view; other label properties are ignored after creation.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Element == null)
                return;

            if (e.PropertyName == Label.TextProperty.PropertyName)
                Control?.SetText(GetText(Element), TextView.BufferType.Spannable);
            else if (e.PropertyName == Label.MaxLinesProperty.PropertyName)
                Control?.SetMaxLines(((Widgets.Common.TruncatedHtmlFormattedLabel)sender).MaxLines);
            else if (e.PropertyName == Label.LineBreakModeProperty.PropertyName)
            {
                if (Control != null)
                {
                    // Single-line mode is reset from IsSingleLine first, because the NoWrap branch
                    // of SetLineBreakMode turns it back on.
                    Control.SetSingleLine(Element?.IsSingleLine ?? false);
                    SetLineBreakMode();
                }
            }
            else if (e.PropertyName == Label.FontSizeProperty.PropertyName)
            {
                if (Control != null)
                    Control.TextSize = (float)Element.FontSize;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                //Workaround from: https://bugzilla.xamarin.com/show_bug.cgi?id=8014#c22
                //Solved a problema in Android 5.0.0 Devices
                if (l == 0 && t == 0 && r == 0 && b == 0)
                    return;

                base.OnLayout(changed, l, t, r, b);
            }
            catch (Java.Lang.Exception e)
            {
                // Java exceptions thrown during layout are logged and swallowed, so that frame's
                // layout is skipped instead of crashing the app.
                LogBroker.Instance.TraceError("CustomHTMLFormattedLabel Error on Layout!");
                Comm.Common.Utils.TraceException(e);
            }
        }

        /// <summary>
        /// Maps the Forms line-break mode onto the view's Ellipsize. Null selects
        /// EllipsizeNoneStrategy, Start, Middle and End select the matching strategy, and Marquee
        /// is the one value handed to the base TextView.
        /// </summary>
        private void SetLineBreakMode()
        {
            switch (Element.LineBreakMode)
            {
                case LineBreakMode.NoWrap:
                   Control.SetSingleLine(true);
                   Control.Ellipsize = TextUtils.TruncateAt.End;
                   break;
                case LineBreakMode.WordWrap:
                    Control.Ellipsize = null; //word wrap is the system default
                    break;
                // CharacterWrap maps to Marquee, which SetEllipsize passes to the base TextView
                // instead of a strategy.
                case LineBreakMode.CharacterWrap:
                    Control.Ellipsize = TextUtils.TruncateAt.Marquee;
                    break;
                case LineBreakMode.HeadTruncation:
                    Control.Ellipsize = TextUtils.TruncateAt.Start;
                    break;
                case LineBreakMode.TailTruncation:
                    Control.Ellipsize = TextUtils.TruncateAt.End;
                    break;
                case LineBreakMode.MiddleTruncation:
                    Control.Ellipsize = TextUtils.TruncateAt.Middle;
                    break;
                default:
                    Control.Ellipsize = TextUtils.TruncateAt.End;
                    break;
            };
        }

        /// <summary>
        /// Converts the label's text from HTML into a spanned sequence; null text becomes an empty
        /// string before conversion.
        /// </summary>
        private ISpanned GetText(Widgets.Common.HtmlFormattedLabel view)
        {
            string inputText = Languages.CurrentLanguage.TextInfo.IsRightToLeft ? $"{_rtlMarkUnicode}{view.Text}" : view.Text;

            // API levels below 24 use the single-argument FromHtml overload; newer levels pass
            // ModeLegacy explicitly.
            if ((int)Build.VERSION.SdkInt < 24)
                return Android.Text.Html.FromHtml(inputText ?? string.Empty);

            return Android.Text.Html.FromHtml(inputText ?? string.Empty, FromHtmlOptions.ModeLegacy);
        }
    }

    /// <summary>
    /// TextView that truncates its text with its own strategies instead of the platform
    /// ellipsizing. Anything set through SetText is stored as the full text, and Draw shortens it
    /// to fit MaxLines, or the lines that fit the view's height when MaxLines is int.MaxValue.
    /// </summary>
    public class EllipsizingTextView : TextView
    {
        /// <summary>
        /// Base for the truncation modes. ProcessText keeps the text if it fits, otherwise asks the
        /// subclass for a shortened copy, and fitting is always tested on a fresh StaticLayout.
        /// </summary>
        protected abstract class EllipsizeStrategy
        {
            protected EllipsizingTextView _view;

            protected EllipsizeStrategy(EllipsizingTextView view)
            {
                _view = view;
            }

            public ICharSequence ProcessText(ICharSequence text)
            {
                if (IsInLayout(text))
                    return text;
                else
                    return CreateEllipsizedText(text);
            }

            /// <summary>
            /// True when the text, laid out at the view's current inner width, needs no more lines
            /// than GetLinesCount allows.
            /// </summary>
            public bool IsInLayout(ICharSequence text)
            {
                Layout layout = CreateWorkingLayout(text);
                return layout.LineCount <= GetLinesCount();
            }

            /// <summary>
            /// The width is the measured width minus left and right padding. The line spacing
            /// values are the ones captured by SetLineSpacing, so the measurement matches how the
            /// view draws.
            /// </summary>
            protected Layout CreateWorkingLayout(ICharSequence workingText)
            {
                return new StaticLayout(workingText.ToString(),
                  _view.Paint, _view.MeasuredWidth - _view.PaddingLeft - _view.PaddingRight,
                  Android.Text.Layout.Alignment.AlignNormal, _view._lineSpacingMult,
                  _view._lineAddVertPad, false);
            }

            /// <summary>
            /// With no explicit line limit, the limit comes from how many lines fit the view's
            /// height. A result of -1 falls back to one line.
            /// </summary>
            protected int GetLinesCount()
            {
                if (_view.EllipsizingLastFullyVisibleLine())
                {
                    int fullyVisibleLinesCount = GetFullyVisibleLinesCount();
                    if (fullyVisibleLinesCount == -1)
                        return 1;
                    else
                        return fullyVisibleLinesCount;
                }
                else
                    return _view._maxLines;
            }

            protected abstract ICharSequence CreateEllipsizedText(ICharSequence fullText);

            /// <summary>
            /// Measures one line's height from an empty layout and divides the inner text height by
            /// it. For example, 100 pixels of text area and 24-pixel lines give 100 / 24 = 4 lines,
            /// because integer division rounds down.
            /// </summary>
            protected int GetFullyVisibleLinesCount()
            {
                Layout layout = CreateWorkingLayout(new String(""));

                int textHeight = _view.Height - _view.CompoundPaddingTop - _view.CompoundPaddingBottom;

                int lineHeight = layout.GetLineBottom(0);

                return textHeight / lineHeight;
            }
        }

        /// <summary>
        /// Used when Ellipsize is null or not recognised; text that overflows is returned
        /// unchanged.
        /// </summary>
        private class EllipsizeNoneStrategy : EllipsizeStrategy
        {
            public EllipsizeNoneStrategy(EllipsizingTextView view) : base(view)
            { }

            protected override ICharSequence CreateEllipsizedText(ICharSequence fullText)
            {
                return fullText;
            }
        }

        /// <summary>
        /// Cuts text at the end. It starts from what fits in the allowed lines, removes trailing
        /// punctuation, and drops whole words until the text plus ELLIPSIS fits.
        /// </summary>
        private class EllipsizeEndStrategy : EllipsizeStrategy
        {
            public EllipsizeEndStrategy(EllipsizingTextView view) : base(view)
            { }

            protected override ICharSequence CreateEllipsizedText(ICharSequence fullText)
            {
                Layout layout = CreateWorkingLayout(fullText);
                // Index of the last line allowed by GetLinesCount.
                int cutOffLine = GetLinesCount() - 1;
                int cutOffIndex = layout.GetLineEnd(cutOffLine);
                int fullLength = fullText.Length();
                int charactersCutOff = fullLength - cutOffIndex;

                const int minEllipsisCount = 1;

                // ELLIPSIS is one character long, so this only catches a cut of zero or less and
                // forces at least one character off to make room.
                if (charactersCutOff < ELLIPSIS.Length())
                    charactersCutOff = minEllipsisCount;

                String workingText = new String(TextUtils.Substring(fullText, 0, fullLength - charactersCutOff).Trim());
                String tmpEndPunctuation = StripEndPunctuation(workingText);
                // Each round removes the last space-separated word and strips punctuation again.
                // The loop stops when the text fits or no space is left, so a single very long
                // word can still overflow.
                while (!IsInLayout(new String(tmpEndPunctuation + ELLIPSIS.ToString())))
                {
                    int lastSpace = workingText.LastIndexOf(' ');

                    if (lastSpace == -1)
                        break;

                    workingText = new String(workingText.Substring(0, lastSpace).Trim());

                    tmpEndPunctuation = StripEndPunctuation(workingText);
                }

                // Spans are copied from the start of the original for the new length, so the
                // ellipsis takes whatever span covered that position in the original.
                workingText = new String($"{tmpEndPunctuation}{ELLIPSIS.ToString()}");
                SpannableStringBuilder dest = new SpannableStringBuilder(workingText);
                ISpanned src = fullText as ISpanned;
                if (src != null)
                    TextUtils.CopySpansFrom(src, 0, workingText.Length(), null, dest, 0);
                return dest;
            }

            public String StripEndPunctuation(ICharSequence workingText)
            {
                return new String(_view._endPunctPattern.Matcher(workingText).ReplaceFirst(""));
            }
        }

        /// <summary>
        /// Cuts text at the start. It removes the same number of characters that the end cut would
        /// remove, then drops leading words until ELLIPSIS plus the rest fits.
        /// </summary>
        private class EllipsizeStartStrategy : EllipsizeStrategy
        {
            public EllipsizeStartStrategy(EllipsizingTextView view) : base(view)
            { }

            protected override ICharSequence CreateEllipsizedText(ICharSequence fullText)
            {
                Layout layout = CreateWorkingLayout(fullText);
                int cutOffLine = GetLinesCount() - 1;

                int cutOffIndex = layout.GetLineEnd(cutOffLine);
                int fullLength = fullText.Length();
                int charactersCutOff = fullLength - cutOffIndex;

                const int minEllipsisCount = 1;

                if (charactersCutOff < ELLIPSIS.Length())
                    charactersCutOff = minEllipsisCount;

                String workingText = new String(TextUtils.Substring(fullText, charactersCutOff, fullLength).Trim());
                while (!IsInLayout(new String(ELLIPSIS.ToString() + workingText)))
                {
                    int firstSpace = workingText.IndexOf(' ');

                    if (firstSpace == -1)
                        break;

                    // Java Substring takes a start and an end index; this keeps everything from
                    // the first space onward, and Trim removes that space.
                    workingText = new String(workingText.Substring(firstSpace, workingText.Length()).Trim());
                }

                workingText = new String(ELLIPSIS.ToString() + workingText);
                SpannableStringBuilder dest = new SpannableStringBuilder(workingText);
                ISpanned src = fullText as ISpanned;
                // Span offsets are counted back from the end of the original text, because the
                // kept text is its tail.
                if (src != null)
                    TextUtils.CopySpansFrom(src, fullLength - workingText.Length(), fullLength, null, dest, 0);
                return dest;
            }
        }

        /// <summary>
        /// Cuts text in the middle. It keeps a head and a tail around the centre and drops the word
        /// next to the cut on both sides at once until head, ELLIPSIS and tail fit.
        /// </summary>
        private class EllipsizeMiddleStrategy : EllipsizeStrategy
        {
            public EllipsizeMiddleStrategy(EllipsizingTextView view) : base(view)
            { }

            protected override ICharSequence CreateEllipsizedText(ICharSequence fullText)
            {
                Layout layout = CreateWorkingLayout(fullText);
                int cutOffLine = GetLinesCount() - 1;

                int cutOffIndex = layout.GetLineEnd(cutOffLine);
                int fullLength = fullText.Length();
                int charactersCutOff = fullLength - cutOffIndex;

                const int minEllipsisCount = 1;

                if (charactersCutOff < ELLIPSIS.Length())
                    charactersCutOff = minEllipsisCount;

                //after removing space amount of characters may not be even
                charactersCutOff += (cutOffIndex % 2);

                // The cut is centred. For example, 100 characters with cutOffIndex 61 gives 39,
                // plus 1 for the odd index, so 40; the head is characters 0 to 30 and the tail
                // runs from 70 to the end.
                String workingTextFirst = new String(TextUtils.Substring(fullText, 0, (fullLength / 2) - (charactersCutOff / 2)).Trim());
                String workingTextLast = new String(TextUtils.Substring(fullText, (fullLength / 2) + (charactersCutOff / 2), fullLength).Trim());
                while (!IsInLayout(new String($"{workingTextFirst}{ELLIPSIS.ToString()}{workingTextLast}")))
                {
                    int lastSpaceFirstPart = workingTextFirst.LastIndexOf(' ');
                    int firstSpaceLastPart = workingTextLast.IndexOf(' ');

                    // The loop stops as soon as either side has no space left, even if the other
                    // side still has words.
                    if (lastSpaceFirstPart == -1 || firstSpaceLastPart == -1)
                        break;

                    workingTextFirst = new String(workingTextFirst.Substring(0, lastSpaceFirstPart).Trim());
                    workingTextLast = new String(workingTextLast.Substring(firstSpaceLastPart, workingTextLast.Length()).Trim());
                }

                SpannableStringBuilder builder = new SpannableStringBuilder(workingTextFirst);
                SpannableStringBuilder builderAfter = new SpannableStringBuilder(workingTextLast);
                ISpanned src = fullText as ISpanned;
                if (src != null)
                {
                    TextUtils.CopySpansFrom(src, 0, workingTextFirst.Length(), null, builder, 0);
                    TextUtils.CopySpansFrom(src, fullLength - workingTextLast.Length(), fullLength, null, builderAfter, 0);
                }

                // ConcatFormatted joins the two span-carrying halves around ELLIPSIS and keeps
                // their spans in the result.
                return TextUtils.ConcatFormatted(builder, ELLIPSIS, builderAfter);
            }
        }

        /// <summary>
        /// Built on demand by SetEllipsize. ResetText creates the no-op strategy if none has been
        /// set.
        /// </summary>
        protected EllipsizeStrategy _ellipsizeStrategy;
        /// <summary>
        /// The state most recently reported to listeners; ResetText notifies them only when it
        /// changes.
        /// </summary>
        protected bool _isEllipsized;
        /// <summary>
        /// Set by anything that affects truncation, then cleared by ResetText during Draw, so the
        /// costly layout work happens at most once per change.
        /// </summary>
        protected bool _isStale;
        /// <summary>
        /// True only while ResetText sets the shortened text, so SetText does not replace the
        /// stored full text with the truncated copy.
        /// </summary>
        protected bool _programmaticChange;
        /// <summary>
        /// The untruncated text that each strategy starts from on every reset.
        /// </summary>
        protected ICharSequence _fullText;
        /// <summary>
        /// Mirrors the limit passed to SetMaxLines. int.MaxValue means the limit comes from the
        /// view's height.
        /// </summary>
        protected int _maxLines;
        protected float _lineSpacingMult = 1.0f;
        protected float _lineAddVertPad = 0.0f;

        /// <summary>
        /// Matches trailing punctuation that EllipsizeEndStrategy removes before adding ELLIPSIS.
        /// </summary>
        private Pattern _endPunctPattern;
        protected readonly System.Collections.Generic.List<IEllipsizeListener> _ellipsizeListeners = new System.Collections.Generic.List<IEllipsizeListener>();

        protected static readonly String ELLIPSIS = new String("\u2026");
        /// <summary>
        /// Matches any run of period, exclamation, question, comma, semicolon, colon or ELLIPSIS
        /// characters at the end of the text.
        /// </summary>
        protected static readonly Pattern DEFAULT_END_PUNCTUATION = Pattern.Compile("[\\.!?,;:\u2026]*$", RegexOptions.Dotall);

        public EllipsizingTextView(Context context) : this(context, null)
        { }

        public EllipsizingTextView(Context context, IAttributeSet attrs) : this(context, attrs, Android.Resource.Attribute.TextViewStyle)
        { }

        public EllipsizingTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {

            // Reads maxLines from XML attributes or the style. When none is given, it falls back
            // to int.MaxValue, which turns on height-based truncation.
            var attributes = context.ObtainStyledAttributes(attrs, new int[] { Android.Resource.Attribute.MaxLines }, defStyle, 0);
            SetMaxLines(attributes.GetInt(0, int.MaxValue));
            attributes.Recycle();
            SetEndPunctuationPattern(DEFAULT_END_PUNCTUATION);
        }

        public void SetEndPunctuationPattern(Pattern pattern)
        {
            _endPunctPattern = pattern;
        }

        public void AddEllipsizeListener(IEllipsizeListener listener)
        {
            _ellipsizeListeners.Add(listener);
        }

        public void RemoveEllipsizeListener(IEllipsizeListener listener)
        {
            _ellipsizeListeners.Remove(listener);
        }

        public bool IsEllipsized()
        {
            return _isEllipsized;
        }

        /// <summary>
        /// Returns the locally tracked limit, which ResetText and the strategies use.
        /// </summary>
        public override int MaxLines
        {
            get
            {
                return _maxLines;
            }
        }

        public override void SetMaxLines(int maxLines)
        {
            base.SetMaxLines(maxLines);
            _maxLines = maxLines;
            // The line limit changes how much text fits, so the next Draw recomputes the
            // truncation.
            _isStale = true;
        }

        /// <summary>
        /// True when no real line limit is set, so the visible line count depends on height.
        /// </summary>
        public bool EllipsizingLastFullyVisibleLine()
        {
            return _maxLines == int.MaxValue;
        }

        /// <summary>
        /// Stored before calling the base class so that working layouts measure lines with the same
        /// spacing the view uses.
        /// </summary>
        public override void SetLineSpacing(float add, float mult)
        {
            _lineAddVertPad = add;
            _lineSpacingMult = mult;
            base.SetLineSpacing(add, mult);
        }

        /// <summary>
        /// Every outside call replaces the full text and forces a recompute. The programmatic call
        /// from ResetText only changes what is displayed.
        /// </summary>
        public override void SetText(ICharSequence text, BufferType type)
        {
            if (!_programmaticChange)
            {
                _fullText = text;
                _isStale = true;
            }
            base.SetText(text, type);
        }

        /// <summary>
        /// Size and padding only matter in height-based mode; with a fixed line limit, width
        /// changes do not mark the view stale here.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            if (EllipsizingLastFullyVisibleLine())
                _isStale = true;
        }

        public override void SetPadding(int left, int top, int right, int bottom)
        {
            base.SetPadding(left, top, right, bottom);
            if (EllipsizingLastFullyVisibleLine())
                _isStale = true;
        }

        /// <summary>
        /// Truncation is deferred to drawing because it needs the measured width and height, which
        /// are only known after layout.
        /// </summary>
        public override void Draw(Android.Graphics.Canvas canvas)
        {
            if (_isStale)
                ResetText();

            base.Draw(canvas);
        }

        private void ResetText()
        {
            int maxLines = MaxLines;
            ICharSequence workingText = _fullText;
            bool ellipsized = false;
            // The -1 check is the only case that skips the strategies and shows the full text.
            if (maxLines != -1)
            {
                if (_ellipsizeStrategy == null)
                    SetEllipsize(null);

                workingText = _ellipsizeStrategy.ProcessText(_fullText);
                // Ellipsized is judged from whether the original text fits, not from whether the
                // displayed text changed.
                ellipsized = !_ellipsizeStrategy.IsInLayout(_fullText);
            }
            // The text is only set when it differs from what is shown, to avoid re-entering text
            // updates on every draw.
            if (!workingText.Equals(Text))
            {
                // The flag is reset in finally so an exception during SetText cannot leave later
                // outside updates ignored.
                _programmaticChange = true;
                try
                {
                    SetText(workingText, BufferType.Spannable);
                }
                finally
                {
                    _programmaticChange = false;
                }
            }
            // Cleared after SetText, because that call goes through the override, which would
            // otherwise leave the view marked stale.
            _isStale = false;
            if (ellipsized != _isEllipsized)
            {
                _isEllipsized = ellipsized;

                foreach (IEllipsizeListener listener in _ellipsizeListeners)
                    listener.EllipsizeStateChanged(ellipsized);
            }
        }

        public override TextUtils.TruncateAt Ellipsize
        {
            get
            {
                return base.Ellipsize;
            }
            set
            {
                SetEllipsize(value);
            }
        }

        /// <summary>
        /// Only Marquee reaches the base TextView. The other values just choose a strategy, so the
        /// platform ellipsizing does not run on top of the custom truncation.
        /// </summary>
        private void SetEllipsize(TextUtils.TruncateAt where)
        {
            if (where == null)
                _ellipsizeStrategy = new EllipsizeNoneStrategy(this);
            else if (where == TextUtils.TruncateAt.ValueOf("END"))
                _ellipsizeStrategy = new EllipsizeEndStrategy(this);
            else if (where == TextUtils.TruncateAt.ValueOf("START"))
                _ellipsizeStrategy = new EllipsizeStartStrategy(this);
            else if (where == TextUtils.TruncateAt.ValueOf("MIDDLE"))
                _ellipsizeStrategy = new EllipsizeMiddleStrategy(this);
            else if (where == TextUtils.TruncateAt.ValueOf("MARQUEE"))
            {
                // For Marquee the strategy is left as it was, and the view is marked up to date so
                // Draw does not re-truncate.
                base.Ellipsize = where;
                _isStale = false;
                return;
            }
            else
                _ellipsizeStrategy = new EllipsizeNoneStrategy(this);
        }

        /// <summary>
        /// Callback raised from ResetText with the new state whenever the view switches between
        /// truncated and full text.
        /// </summary>
        public interface IEllipsizeListener
        {
            void EllipsizeStateChanged(bool ellipsized);
        }
    }
}
