/*
 * Android renderer for the ByMeEntry control. When an element is attached, it sets up the native
 * EditText: no underline, no extract UI, no suggestions, and an input filter that rejects
 * emoji-like characters and .gif text. Depending on the element, it can also suppress the
 * selection menu and limit a numeric keyboard to digits and a dot. Editor Next/Done actions are
 * passed on to the component. On devices where UIMeasure.DeviceType.IsMts() is true, gaining focus
 * switches the soft input mode to Resize, shows the keyboard and, after a delay, forces the window
 * out of fullscreen. Losing focus clears that flag again on any device.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ByMeLib;
using static ByMeLib.Constants;
using Widgets.ByMeEntry;
using Widgets.Common;
using AndroidApp = Android.App.Application;
using AndroidColor = Android.Graphics.Color;
using AndroidString = Java.Lang.String;
using ScopeTasks = System.Threading.Tasks.Task;
using StringSplitOptions = System.StringSplitOptions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Platform.Android;
using Object = Java.Lang.Object;
using Entry = Xamarin.Forms.Entry;
using VisualElement = Xamarin.Forms.VisualElement;
using ImeFlags = Android.Views.InputMethods.ImeFlags;

[assembly: ExportRenderer(typeof(ByMeEntry), typeof(AndroidLibrary.CustomRenderer.ByMeEntryRenderer))]

namespace AndroidLibrary.CustomRenderer
{
    public class ByMeEntryRenderer : EntryRenderer
    {
        private ByMeEntry _xamarinComponent;
        private readonly Context _context;
        /// <summary>
        /// Static, so it is shared by every renderer instance in the process: only the first focus
        /// of any ByMeEntry on an IsMts device waits the extra 1500 ms; later focuses skip it.
        /// </summary>
        private static int _firstTimeFlag = 0;
        /// <summary>
        /// Suffix that makes NoEmojiInputFilter reject a whole insertion.
        /// </summary>
        private const string GIF_EXTENSION = ".gif";


        public ByMeEntryRenderer(Context context) : base(context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor the runtime uses to wrap an existing Java peer; it sets no fields.
        /// </summary>
        public ByMeEntryRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            //Remove Underline ByMeEntry
            if (Control != null)
            {
                Control.SetOnEditorActionListener(this);
                Control.SetBackgroundColor(AndroidColor.Transparent);
                // NoExtractUi keeps the keyboard from switching to the fullscreen extracted-text
                // editor; the flag is cast to ImeAction because ImeOptions carries both actions
                // and flags.
                Control.ImeOptions = (ImeAction)ImeFlags.NoExtractUi;
                // SetFilters replaces the whole filter array with this single filter, so any
                // filter set on the control before this point no longer applies.
                Control.SetFilters(new IInputFilter[] { new NoEmojiInputFilter() });
                // The OR keeps the existing input class and variation and only adds the
                // no-suggestions flag.
                Control.InputType = Control.InputType | InputTypes.TextFlagNoSuggestions;
            }

            if (e.NewElement != null)
            {
                _xamarinComponent = e.NewElement as ByMeEntry;
                // Handlers are attached only for a non-null new element; they drive the keyboard
                // and navigation bar handling below.
                Element.Focused += OnFocus;
                Element.Unfocused += OnUnfocus;

                if (Control != null)
                {
                    // A null component and DisableMenu false both take the else branch, which
                    // restores the default selection menu.
                    if (_xamarinComponent?.DisableMenu ?? false)
                    {
                        Control.CustomSelectionActionModeCallback = new NoMenuActionCallBack();
                    }
                    else
                    {
                        Control.CustomSelectionActionModeCallback = null;
                    }

                    if (_xamarinComponent?.Keyboard == Keyboard.Numeric)
                    {
                        // Plain assignment, not OR, so the numeric case drops the no-suggestions
                        // flag set above; the key listener then limits typed characters to digits
                        // and '.'.
                        Control.InputType = InputTypes.ClassNumber;
                        Control.KeyListener = DigitsKeyListener.GetInstance("0123456789.");
                    }

                    Control.EditorAction += Control_EditorAction;
                }
            }
        }

        private void Control_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Next and Done go through the same call, so the component can't tell them apart.
            if (e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Done)
            {
                _xamarinComponent.InvokeOnNextImeAction();
            }
        }

        protected override void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            base.OnFocusChangeRequested(sender, e);

            // Only a focus gain on an IsMts device changes the mode; losing focus leaves Resize in
            // place.
            if (UIMeasure.DeviceType.IsMts() && e.Focus)
            {
                Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler. Timing example: the first focus in
        /// the process waits 1500 ms and ShowNavigationBar adds its own 1000 ms, so the flag
        /// appears after about 2500 ms; later focuses take about 1000 ms.
        /// </summary>
        private async void OnFocus(object sender, FocusEventArgs e)
        {
            if (UIMeasure.DeviceType.IsMts())
            {
                if (e.IsFocused)
                {
                    Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
                }

                DependencyService.Get<IKeyboardHelper>().ShowKeyboard();
                if (_firstTimeFlag == 0)
                {
                    await ScopeTasks.Delay(1500);
                    // The counter is raised only after the delay, so focuses that arrive during
                    // the first 1500 ms all wait too.
                    _firstTimeFlag++;
                }

                ShowNavigationBar();
            }
        }

        /// <summary>
        /// Runs on every device, not only IsMts ones, and clears the flag that ShowNavigationBar
        /// adds.
        /// </summary>
        private void OnUnfocus(object sender, FocusEventArgs e)
        {
            HideNavigationBar();
        }

        private void ShowNavigationBar()
        {
            var currentActivity = _context.GetActivity();
            try
            {
                var tokenSource = new System.Threading.CancellationTokenSource();
                // The flag is added 1000 ms later on the synchronization context captured here, so
                // the window is changed from the same context the focus handler ran on.
                ScopeTasks.Delay(1000, tokenSource.Token)
                    .ContinueWith(_ => currentActivity.Window.AddFlags(WindowManagerFlags.ForceNotFullscreen), TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (TaskCanceledException)
            {
                currentActivity.Window.AddFlags(WindowManagerFlags.ForceNotFullscreen);
            }
        }

        private void HideNavigationBar()
        {
            _context.GetActivity().Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
        }

        /// <summary>
        /// Android InputFilter contract: returning an empty sequence drops the inserted text, and
        /// returning null accepts it unchanged.
        /// </summary>
        private class NoEmojiInputFilter : Object, IInputFilter
        {
            private static readonly Java.Lang.ICharSequence Empty = new AndroidString("");

            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end,
                ISpanned dest, int dstart, int dend)
            {
                // Checks the whole source string, not just start..end, so any insertion whose
                // source ends in .gif is discarded.
                if (source.ToString().EndsWith(GIF_EXTENSION))
                {
                    return Empty;
                }

                // One matching character rejects the entire insertion. For example, typing "ab😀"
                // keeps none of it, because each of the emoji's two UTF-16 halves has type
                // Surrogate.
                for (int i = start; i < end; i++)
                {
                    var type = Java.Lang.Character.GetType(source.CharAt(i));

                    if (type == Java.Lang.Character.Surrogate || type == Java.Lang.Character.OtherSymbol)
                    {
                        return Empty;
                    }
                }

                return null;
            }
        }
    }

    /// <summary>
    /// Returning false from OnCreateActionMode stops the selection action mode from starting, so no
    /// cut/copy/paste bar appears.
    /// </summary>
    internal class NoMenuActionCallBack : Object, ActionMode.ICallback
    {
        public bool OnActionItemClicked(ActionMode mode, IMenuItem item) => false;

        public bool OnCreateActionMode(ActionMode mode, IMenu menu) => false;

        public void OnDestroyActionMode(ActionMode mode)
        {
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu) => false;
    }
}
