// Stand-in for the Android host (Mono.Android): Android.Widget's text views, layouts and buttons as
// the renderers and the call screen use them. Text and settings are kept; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class TextView : View
    {
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        private ICharSequence _text = new Java.Lang.String("");
        private TextUtils.TruncateAt _ellipsize;
        private int _maxLines = int.MaxValue;

        public TextView(Context context) : this(context, null) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) : this(context, attrs, 0) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public Android.Text.TextPaint Paint { get; } = new Android.Text.TextPaint();
        public float TextSize { get => Paint.TextSize; set => Paint.TextSize = value; }
        public GravityFlags Gravity { get; set; }
        public ImeAction ImeOptions { get; set; }
        public InputTypes InputType { get; set; }
        public Android.Text.Method.IKeyListener KeyListener { get; set; }
        public ActionMode.ICallback CustomSelectionActionModeCallback { get; set; }
        public IInputFilter[] Filters { get; private set; } = new IInputFilter[0];
        public bool IsSingleLine { get; private set; }
        public bool HorizontallyScrolling { get; private set; }
        public int MarqueeRepeatLimit { get; private set; }
        public BufferType TextBufferType { get; private set; }
        public int CompoundPaddingTop => PaddingTop;
        public int CompoundPaddingBottom => PaddingBottom;
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1f;
        public IOnEditorActionListener EditorActionListener { get; private set; }

        public string Text { get => _text?.ToString(); set => SetText(new Java.Lang.String(value ?? ""), BufferType.Normal); }
        public ICharSequence TextFormatted { get => _text; set => SetText(value, BufferType.Normal); }

        public virtual TextUtils.TruncateAt Ellipsize { get => _ellipsize; set => _ellipsize = value; }
        public virtual int MaxLines => _maxLines;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual void SetText(ICharSequence text, BufferType type) { _text = text ?? new Java.Lang.String(""); TextBufferType = type; }
        public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? ""), type);
        public virtual void SetMaxLines(int maxLines) => _maxLines = maxLines;
        public virtual void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }
        public void SetSingleLine() => SetSingleLine(true);
        public void SetSingleLine(bool singleLine) { IsSingleLine = singleLine; if (singleLine) _maxLines = 1; }
        public void SetHorizontallyScrolling(bool whether) => HorizontallyScrolling = whether;
        public void SetMarqueeRepeatLimit(int marqueeLimit) => MarqueeRepeatLimit = marqueeLimit;
        public void SetFilters(IInputFilter[] filters) => Filters = filters ?? new IInputFilter[0];
        public void SetOnEditorActionListener(IOnEditorActionListener listener) => EditorActionListener = listener;

        /// <summary>What the keyboard's action key does: the listener, then the EditorAction event.</summary>
        public bool OnEditorAction(ImeAction actionId)
        {
            var args = new EditorActionEventArgs(false, actionId, null);
            EditorAction?.Invoke(this, args);
            return EditorActionListener?.OnEditorAction(this, actionId, null) == true || args.Handled;
        }

        public partial interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public float Weight { get; set; }
        }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; set; } = new Android.Graphics.Drawables.Drawable(0);
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public partial class Space : View
    {
        public Space(Context context) : base(context) { }
    }

    public partial class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
        public int Selector { get; private set; }
        public Android.Graphics.Color CacheColorHint { get; set; }
        public void SetSelector(int resID) => Selector = resID;
    }
}

namespace Android.Views
{
    public partial class KeyEvent : Java.Lang.Object { }
}
