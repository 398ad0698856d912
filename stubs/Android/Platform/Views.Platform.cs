// Stand-in for the Android host (Mono.Android): Android.Views and Android.Widget as the renderers and
// the call screen use them. Views keep their properties and children; nothing is drawn on a screen.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17, Start = 8388611, End = 8388613 }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80, Fullscreen = 0x400, ForceNotFullscreen = 0x800, ShowWhenLocked = 0x80000,
        DismissKeyguard = 0x400000, TurnScreenOn = 0x200000
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    public enum DragAction { Started = 1, Location = 2, Drop = 3, Ended = 4, Entered = 5, Exited = 6 }

    public partial class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
    }

    public partial interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public partial class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>
    /// The host's screen: its size and density come from ANDROID_SCREEN ("width x height @ dpi"),
    /// by default a phone held upright, 1080x1920 at 480 dpi (360x640 dp); the app area leaves out
    /// a 48 dp navigation bar.
    /// </summary>
    public partial class Display : Java.Lang.Object
    {
        internal static (int Width, int Height, int Dpi) Screen
        {
            get
            {
                var spec = System.Environment.GetEnvironmentVariable("ANDROID_SCREEN");
                if (!string.IsNullOrEmpty(spec))
                {
                    var parts = spec.Split('x', '@');
                    if (parts.Length == 3 && int.TryParse(parts[0], out var w) && int.TryParse(parts[1], out var h) && int.TryParse(parts[2], out var d))
                        return (w, h, d);
                }
                return (1080, 1920, 480);
            }
        }

        public void GetRealMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            var s = Screen;
            outMetrics.Set(s.Width, s.Height, s.Dpi);
        }

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            var s = Screen;
            outMetrics.Set(s.Width, s.Height - NavigationBarHeight(s.Dpi), s.Dpi);
        }

        internal static int NavigationBarHeight(int dpi) => 48 * dpi / 160;
    }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; _x = x; _y = y; }
        private readonly float _x, _y;
        public MotionEventActions Action { get; }
        public float GetX() => _x;
        public float GetY() => _y;
    }

    public partial class DragEvent : Java.Lang.Object
    {
        public DragEvent(DragAction action, float x, float y, ClipData clipData, Java.Lang.Object localState)
        { Action = action; _x = x; _y = y; ClipData = clipData; LocalState = localState; }
        private readonly float _x, _y;
        public DragAction Action { get; }
        public ClipData ClipData { get; }
        public Java.Lang.Object LocalState { get; }
        public float GetX() => _x;
        public float GetY() => _y;
    }

    public partial interface IMenu { }
    public partial interface IMenuItem { }

    public partial class ActionMode : Java.Lang.Object
    {
        public partial interface ICallback : Android.Runtime.IJavaObject
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }

    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        internal ViewPropertyAnimator(View view) { _view = view; }
        public ViewPropertyAnimator Rotation(float value) { _view.Rotation = value; return this; }
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
    }

    public partial class LayoutInflater : Java.Lang.Object { }

    public partial class View : Java.Lang.Object
    {
        private IOnTouchListener _touchListener;

        public View(Context context) { Context = context; }
        protected View() { }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public float Rotation { get; set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public Drawable Background { get; set; }
        public OverScrollMode OverScrollMode { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewGroup Parent { get; internal set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Color BackgroundColor { get; private set; }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<DragEventArgs> Drag;

        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public virtual void SetBackgroundColor(Color color) => BackgroundColor = color;
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetOnTouchListener(IOnTouchListener listener) => _touchListener = listener;
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
        public View FindViewById(int id) => Id == id ? this : null;

        public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
        {
            Dragging = (data, myLocalState);
            return true;
        }

        /// <summary>The clip and local state of the drag started and not yet ended (the host runs it).</summary>
        internal static (ClipData Data, Java.Lang.Object LocalState)? Dragging { get; set; }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r - l != Width || b - t != Height;
            var oldW = Width; var oldH = Height;
            Left = l; Top = t; Width = r - l; Height = b - t;
            if (Width != oldW || Height != oldH) OnSizeChanged(Width, Height, oldW, oldH);
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnDetachedFromWindow() { }
        public virtual void Draw(Canvas canvas) { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>Raises the touch as Android does: the listener first, then the Touch event, then the click when a touch ends.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && _touchListener.OnTouch(this, e)) return true;
            var args = new TouchEventArgs(true, e);
            Touch?.Invoke(this, args);
            if (Touch != null && args.Handled) return true;
            if (e.Action == MotionEventActions.Up) { PerformClick(); return true; }
            return OnTouchEvent(e);
        }

        public bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }

        /// <summary>Whether the app listens to this view's touches or clicks (the host's tap reaches it then).</summary>
        internal bool TakesTouch => TakesTouches || Click != null;
        /// <summary>Whether the app follows this view's touches as they move (a stroke, not only a click).</summary>
        internal bool TakesTouches => _touchListener != null || Touch != null;
        internal bool TakesLongClick => LongClick != null;
        internal bool TakesDrag => Drag != null;
        public bool PerformLongClick() { var a = new LongClickEventArgs(true); LongClick?.Invoke(this, a); return a.Handled; }

        public bool DispatchDragEvent(DragEvent e)
        {
            var args = new DragEventArgs(false, e);
            Drag?.Invoke(this, args);
            return args.Handled;
        }

        public partial interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public partial class DragEventArgs : EventArgs
        {
            public DragEventArgs(bool handled, DragEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public DragEvent Event { get; }
        }

        public partial class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder(View view) { View = view; }
            public View View { get; }
        }

        public static partial class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static int GetMode(int measureSpec) => measureSpec & unchecked((int)0xC0000000);
            public static int MakeMeasureSpec(int size, int mode) => (size & 0x3FFFFFFF) | (mode & unchecked((int)0xC0000000));
        }
    }

    public partial class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup() { }

        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child == null) return;
            child.Parent?.RemoveView(child);
            if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void AddView(View child, int index, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, index); }
        public virtual void RemoveView(View view) { if (view != null && _children.Remove(view)) view.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in _children) c.Parent = null; _children.Clear(); }

        public new View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
            {
                var found = child is ViewGroup g ? g.FindViewById(id) : child.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class TextureView : View
    {
        public TextureView(Context context) : base(context) { }
    }
}

namespace Android.Views.Animations
{
    public partial class AccelerateDecelerateInterpolator : Java.Lang.Object, Android.Animation.ITimeInterpolator
    {
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0 + 0.5);
    }
}

namespace Android.Animation
{
    public partial interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }
    [Flags] public enum ImeFlags { NoFullscreen = 0x2000000, NoExtractUi = 0x10000000 }
}

namespace Android.Content
{
    public partial class ClipData : Java.Lang.Object
    {
        private readonly List<Item> _items = new List<Item>();
        private ClipData(string label) { Label = label; }
        public string Label { get; }
        public int ItemCount => _items.Count;
        public static ClipData NewPlainText(string label, string text) { var c = new ClipData(label); c._items.Add(new Item(text)); return c; }
        public Item GetItemAt(int index) => _items[index];

        public partial class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public string Text { get; }
        }
    }
}
