// Stand-in for Xamarin.Forms.Platform.Android: the renderer bases the Android side derives from, as a
// plain model. A renderer is a native view bound to a Forms element: SetElement raises
// OnElementChanged, element property changes reach OnElementPropertyChanged, and the native control
// is whatever the renderer sets. Nothing is drawn.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed partial class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public partial class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public partial interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public abstract partial class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }
        protected VisualElementRenderer() { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null) Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        public void UpdateLayout() { }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract partial class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : Xamarin.Forms.View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }
        protected ViewRenderer() { }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() => null;

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            if (control != null) AddView(control);
        }
    }

    public partial class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }
        protected LabelRenderer() { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null) SetNativeControl(new global::Android.Widget.TextView(Context));
            if (e.NewElement != null) Control.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName && Control != null) Control.Text = Element.Text;
        }
    }

    public partial class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public abstract partial class EntryRendererBase<TControl> : ViewRenderer<Entry, TControl>, global::Android.Widget.TextView.IOnEditorActionListener
        where TControl : global::Android.Widget.EditText
    {
        protected EntryRendererBase(Context context) : base(context) { }
        protected EntryRendererBase() { }

        public virtual bool OnEditorAction(global::Android.Widget.TextView v, global::Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            ((IEntryController)Element)?.SendCompleted();
            return true;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null) e.OldElement.FocusChangeRequested -= OnFocusChangeRequested;
            if (e.NewElement != null) e.NewElement.FocusChangeRequested += OnFocusChangeRequested;
            if (e.NewElement != null && Control == null) SetNativeControl(CreateNativeControl());
            if (e.NewElement != null && Control != null)
            {
                Control.Text = e.NewElement.Text;
                // As Forms does: the keyboard gives the input class, and a password's text is hidden.
                Control.InputType = e.NewElement.Keyboard == Keyboard.Numeric ? global::Android.Text.InputTypes.ClassNumber : global::Android.Text.InputTypes.ClassText;
                if (e.NewElement.IsPassword && Control.InputType == global::Android.Text.InputTypes.ClassText)
                    Control.InputType |= global::Android.Text.InputTypes.TextVariationPassword;
            }
        }

        protected virtual void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e) => e.Result = true;
    }

    public partial class EntryRenderer : EntryRendererBase<FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        protected EntryRenderer() { }
        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public partial class DatePickerRenderer : ViewRenderer<DatePicker, global::Android.Widget.EditText>
    {
        public DatePickerRenderer(Context context) : base(context) { }
        protected DatePickerRenderer() { }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null) SetNativeControl(new global::Android.Widget.EditText(Context));
            if (e.NewElement != null) Control.Text = e.NewElement.Date.ToString(e.NewElement.Format);
        }
    }

    public partial class TimePickerRenderer : ViewRenderer<TimePicker, global::Android.Widget.EditText>
    {
        public TimePickerRenderer(Context context) : base(context) { }
        protected TimePickerRenderer() { }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null) SetNativeControl(new global::Android.Widget.EditText(Context));
            if (e.NewElement != null) Control.Text = DateTime.Today.Add(e.NewElement.Time).ToString(e.NewElement.Format);
        }
    }

    public partial class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }
        protected ListViewRenderer() { }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null) SetNativeControl(new global::Android.Widget.ListView(Context));
        }
    }

    public partial class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context) { }
    }

    public partial class CollectionViewRenderer : VisualElementRenderer<ItemsView>
    {
        public CollectionViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ItemsView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement is GroupableItemsView g) SetUpNewElement(g);
        }

        protected virtual void SetUpNewElement(GroupableItemsView newElement) { }

        /// <summary>A scrolling list takes a drag from its children and scrolls by it, as RecyclerView does.</summary>
        public override bool OnInterceptTouchEvent(global::Android.Views.MotionEvent ev) => ev.Action == global::Android.Views.MotionEventActions.Move;

        public override bool OnTouchEvent(global::Android.Views.MotionEvent e) => true;
    }

    /// <summary>Builds the native row of a cell: a container holding the cell's view.</summary>
    public partial class CellRenderer : IRegisterable, IDisposable
    {
        protected virtual AView GetCellCore(Cell item, AView convertView, global::Android.Views.ViewGroup parent, Context context)
            => convertView ?? new global::Android.Widget.LinearLayout(context);

        public AView GetCell(Cell item, AView convertView, global::Android.Views.ViewGroup parent, Context context)
            => GetCellCore(item, convertView, parent, context);

        public void Dispose() { }
    }

    public partial class ViewCellRenderer : CellRenderer
    {
        public ViewCellRenderer() { }
    }

    public static partial class Platform
    {
        public static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement element) => (IVisualElementRenderer)element.GetValue(RendererProperty);
        public static void SetRenderer(VisualElement element, IVisualElementRenderer value) => element.SetValue(RendererProperty, value);

        /// <summary>The renderer exported for the element's type (or its closest base), else a plain one.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Xamarin.Forms.Internals.Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context)
                           ?? new DefaultRenderer(context);
            renderer.SetElement(element);
            return renderer;
        }

        private sealed class DefaultRenderer : VisualElementRenderer<VisualElement>
        {
            public DefaultRenderer(Context context) : base(context) { }
        }
    }

    public static partial class ContextExtensions
    {
        private static float Density(Context context) => context.Resources.DisplayMetrics.Density;
        public static double FromPixels(this Context context, double pixels) => pixels / Density(context);
        public static float ToPixels(this Context context, double dp) => (float)(dp * Density(context));
        public static global::Android.App.Activity GetActivity(this Context context) => context as global::Android.App.Activity;
    }

    public static partial class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
            => new global::Android.Graphics.Color((int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255), (int)(color.A * 255));
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public delegate SizeRequest? GetDesiredSizeDelegate(object renderer, int widthConstraint, int heightConstraint);
    public delegate bool OnLayoutDelegate(object renderer, bool changed, int l, int t, int r, int b);
    public delegate bool OnMeasureDelegate(object renderer, int widthMeasureSpec, int heightMeasureSpec);

    /// <summary>A Forms view that holds a native Android view, as Xamarin.Forms wraps one added to a layout.</summary>
    public partial class NativeViewWrapper : Xamarin.Forms.View
    {
        public NativeViewWrapper(AView nativeView, GetDesiredSizeDelegate getDesiredSizeDelegate = null,
            OnLayoutDelegate onLayoutDelegate = null, OnMeasureDelegate onMeasureOverrideDelegate = null)
        {
            NativeView = nativeView;
            GetDesiredSizeDelegate = getDesiredSizeDelegate;
            OnLayoutDelegate = onLayoutDelegate;
            OnMeasureDelegate = onMeasureOverrideDelegate;
        }

        public AView NativeView { get; }
        public GetDesiredSizeDelegate GetDesiredSizeDelegate { get; }
        public OnLayoutDelegate OnLayoutDelegate { get; }
        public OnMeasureDelegate OnMeasureDelegate { get; }
    }

    public static partial class LayoutExtensions
    {
        public static void Add(this System.Collections.Generic.IList<Xamarin.Forms.View> children, AView view,
            GetDesiredSizeDelegate getDesiredSizeDelegate = null, OnLayoutDelegate onLayoutDelegate = null, OnMeasureDelegate onMeasureOverrideDelegate = null,
            GetDesiredSizeDelegate getMinimumSizeDelegate = null)
            => children.Add(view.ToView(getDesiredSizeDelegate, onLayoutDelegate, onMeasureOverrideDelegate));

        public static Xamarin.Forms.View ToView(this AView view, GetDesiredSizeDelegate getDesiredSizeDelegate = null,
            OnLayoutDelegate onLayoutDelegate = null, OnMeasureDelegate onMeasureOverrideDelegate = null)
            => new NativeViewWrapper(view, getDesiredSizeDelegate, onLayoutDelegate, onMeasureOverrideDelegate);
    }
}
