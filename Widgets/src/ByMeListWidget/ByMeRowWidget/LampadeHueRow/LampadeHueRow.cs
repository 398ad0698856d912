/*
 * Shows a lamp as a list row whose title, left icon and three right buttons are driven by bindable
 * properties bound to same-named paths on the binding context. The three button flags each show
 * and enable one button, while IsAssociate and the three IsGroupAssociate flags rewrite
 * visibility, colours, the left icon and the border together, so whichever callback runs last
 * decides a shared button's state. Any right-button tap reaches the parent ByMeList as a
 * LampadeHueRowIconTapped carrying the light, application and model; the first button also turns
 * yellow for five seconds.
 */
using System;
using System.Reactive.Linq;
using ByMeLib.Helper;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.PhilipsHue;
using Widgets.CustomButton;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.LampadeHueRow
{
    public class LampadeHueRow : Row
    {
        /// <summary>
        /// A null text hides the title rather than showing an empty label; any non-null text makes
        /// the title visible and sets it.
        /// </summary>
        static void OnMainTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var text = (string)newValue;

            if (newValue == null)
            {
                row.Title.IsVisible = false;
            }
            else
            {
                row.Title.IsVisible = true;
                row.Title.Text = text;
            }
        }

        public static BindableProperty MainTextProperty = BindableProperty.Create(
            propertyName: nameof(MainText),
            returnType: typeof(string),
            declaringType: typeof(LampadeHueRow),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnMainTextPropertyChanged);

        public string MainText
        {
            get => (string)GetValue(MainTextProperty);
            set => SetValue(MainTextProperty, value);
        }

        /// <summary>
        /// Visibility and enabled state move together, so a disabled first button is hidden rather
        /// than greyed out. IsAssociate and the IsGroupAssociate flags also set this button's
        /// visibility, and the last callback to run wins.
        /// </summary>
        static void OnIsRightButtonEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var enabled = (bool)newValue;

            row.RightButton.IsVisible = enabled;

            row.RightButton.IsEnabled = enabled;
        }
        public static BindableProperty IsRightButtonEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsRightButtonEnabled),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsRightButtonEnabledPropertyChanged);

        public bool IsRightButtonEnabled
        {
            get => (bool)GetValue(IsRightButtonEnabledProperty);
            set => SetValue(IsRightButtonEnabledProperty, value);
        }

        /// <summary>
        /// Same rule for the second button: false hides and disables it, true shows and enables it.
        /// </summary>
        static void OnIsSecondRightButtonEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var enabled = (bool)newValue;

            row.SecondRightButton.IsVisible = enabled;

            row.SecondRightButton.IsEnabled = enabled;
        }
        public static BindableProperty IsSecondRightButtonEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsSecondRightButtonEnabled),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsSecondRightButtonEnabledPropertyChanged);

        public bool IsSecondRightButtonEnabled
        {
            get => (bool)GetValue(IsSecondRightButtonEnabledProperty);
            set => SetValue(IsSecondRightButtonEnabledProperty, value);
        }

        static void OnIsThirdRightButtonEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var enabled = (bool)newValue;

            row.ThirdRightButton.IsVisible = enabled;

            row.ThirdRightButton.IsEnabled = enabled;
        }
        /// <summary>
        /// Unlike the other two button flags this one defaults to true, so binding a true value
        /// raises no callback and the third button keeps the state it already had; only a false
        /// value, or a later change, reaches it.
        /// </summary>
        public static BindableProperty IsThirdRightButtonEnabledProperty = BindableProperty.Create(
            propertyName: nameof(IsThirdRightButtonEnabled),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsThirdRightButtonEnabledPropertyChanged);

        public bool IsThirdRightButtonEnabled
        {
            get => (bool)GetValue(IsThirdRightButtonEnabledProperty);
            set => SetValue(IsThirdRightButtonEnabledProperty, value);
        }

        /// <summary>
        /// Any change, even to null, makes the left icon visible; nothing in this class hides it
        /// again.
        /// </summary>
        static void OnLeftIconImagePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;

            row.LeftIcon.Image = (string)newValue;
            row.LeftIcon.IsVisible = true;
        }
        static readonly BindableProperty LeftIconImageProperty = BindableProperty.Create(
            propertyName: nameof(LeftIconImage),
            returnType: typeof(string),
            declaringType: typeof(LampadeHueRow),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnLeftIconImagePropertyChanged);

        string LeftIconImage
        {
            get
            {
                return (string)GetValue(LeftIconImageProperty);
            }
            set
            {
                SetValue(LeftIconImageProperty, value);
            }
        }

        /// <summary>
        /// True gives the row its associated look: the third button appears, the second button
        /// turns yellow with a black icon, the left icon is enabled and the text spans two columns.
        /// False hides the third button, restores the grey background and white icon, and widens
        /// the text to three columns and the mask to four. Because this is a change callback, a
        /// bound false on a fresh row equals the default and applies nothing.
        /// </summary>
        static void OnIsAssociatePropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var isAssociate = (bool)newValue;

            if (isAssociate)
            {
                row.ThirdRightButton.IsVisible = true;
                row.SecondRightButton.IconBackgroundColor = Color.FromHex("#FFC006");
                row.SecondRightButton.IconColor = Color.Black;

                row.LeftIcon.IsDisabled = false;

                Grid.SetColumnSpan(row.TestiLayout, 2);
            }
            else
            {
                row.ThirdRightButton.IsVisible = false;
                row.SecondRightButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                row.SecondRightButton.IconColor = Color.White;

                Grid.SetColumnSpan(row.TestiLayout, 3);
                Grid.SetColumnSpan(row.MaskView, 4);
            }
        }
        static readonly BindableProperty IsAssociateProperty = BindableProperty.Create(
            propertyName: nameof(IsAssociate),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsAssociatePropertyPropertyChanged);

        bool IsAssociate
        {
            get
            {
                return (bool)GetValue(IsAssociateProperty);
            }
            set
            {
                SetValue(IsAssociateProperty, value);
            }
        }

        /// <summary>
        /// The first row of an associated group shows only the third button and no border; false
        /// shows the first two buttons and the border and hides the third. Since false is the
        /// default, that branch runs only after the value has been true.
        /// </summary>
        static void OnIsGroupAssociateFirstRowPropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var isGroupAssociateFirstRow = (bool)newValue;

            if (isGroupAssociateFirstRow)
            {
                row.RightButton.IsVisible = false;
                row.SecondRightButton.IsVisible = false;
                row.ThirdRightButton.IsVisible = true;
                row.BorderView.IsVisible = false;
            }
            else
            {
                row.RightButton.IsVisible = true;
                row.SecondRightButton.IsVisible = true;
                row.ThirdRightButton.IsVisible = false;
                row.BorderView.IsVisible = true;
            }
        }
        static readonly BindableProperty IsGroupAssociateFirstRowProperty = BindableProperty.Create(
            propertyName: nameof(IsGroupAssociateFirstRow),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsGroupAssociateFirstRowPropertyPropertyChanged);

        bool IsGroupAssociateFirstRow
        {
            get
            {
                return (bool)GetValue(IsGroupAssociateFirstRowProperty);
            }
            set
            {
                SetValue(IsGroupAssociateFirstRowProperty, value);
            }
        }

        /// <summary>
        /// Inner rows of a group: true shows the first two buttons with the yellow second button,
        /// hides the third, enables the left icon and hides the border. False is the only branch in
        /// this class that disables the left icon, and it brings back the third button and the
        /// border.
        /// </summary>
        static void OnIsGroupAssociatePropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var isGroupAssociate = (bool)newValue;

            if (isGroupAssociate)
            {
                row.RightButton.IsVisible = true;
                row.SecondRightButton.IsVisible = true;
                row.ThirdRightButton.IsVisible = false;
                row.SecondRightButton.IconBackgroundColor = Color.FromHex("#FFC006");
                row.SecondRightButton.IconColor = Color.Black;

                row.LeftIcon.IsDisabled = false;

                row.BorderView.IsVisible = false;
            }
            else
            {
                row.RightButton.IsVisible = false;
                row.SecondRightButton.IsVisible = false;
                row.ThirdRightButton.IsVisible = true;
                row.SecondRightButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                row.SecondRightButton.IconColor = Color.White;

                row.LeftIcon.IsDisabled = true;

                row.BorderView.IsVisible = true;
            }
        }
        static readonly BindableProperty IsGroupAssociateProperty = BindableProperty.Create(
            propertyName: nameof(IsGroupAssociate),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsGroupAssociatePropertyPropertyChanged);

        bool IsGroupAssociate
        {
            get
            {
                return (bool)GetValue(IsGroupAssociateProperty);
            }
            set
            {
                SetValue(IsGroupAssociateProperty, value);
            }
        }

        /// <summary>
        /// Matches IsGroupAssociate for buttons and colours, but the border follows the value
        /// instead: true keeps the border under the last row, false hides it, and the left icon is
        /// enabled in both branches.
        /// </summary>
        static void OnIsGroupAssociateLastRowPropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LampadeHueRow)bindable;
            var isGroupAssociateMillerow = (bool)newValue;

            if (isGroupAssociateMillerow)
            {
                row.RightButton.IsVisible = true;
                row.SecondRightButton.IsVisible = true;
                row.ThirdRightButton.IsVisible = false;
                row.SecondRightButton.IconBackgroundColor = Color.FromHex("#FFC006");
                row.SecondRightButton.IconColor = Color.Black;

                row.LeftIcon.IsDisabled = false;

                row.BorderView.IsVisible = true;
            }
            else
            {
                row.RightButton.IsVisible = false;
                row.SecondRightButton.IsVisible = false;
                row.ThirdRightButton.IsVisible = true;
                row.SecondRightButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                row.SecondRightButton.IconColor = Color.White;

                row.LeftIcon.IsDisabled = false;
                row.BorderView.IsVisible = false;
            }
        }
        static readonly BindableProperty IsGroupAssociateLastRowProperty = BindableProperty.Create(
            propertyName: nameof(IsGroupAssociateLastRow),
            returnType: typeof(bool),
            declaringType: typeof(LampadeHueRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null,
            propertyChanged: OnIsGroupAssociateLastRowPropertyPropertyChanged);

        bool IsGroupAssociateLastRow
        {
            get
            {
                return (bool)GetValue(IsGroupAssociateLastRowProperty);
            }
            set
            {
                SetValue(IsGroupAssociateLastRowProperty, value);
            }
        }

        /// <summary>
        /// None of the callbacks touch the icon categories, so the three set here stay fixed for
        /// the row's lifetime.
        /// </summary>
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_led";
            SecondRightButton.IconCategory = "SS_list_forza";
            ThirdRightButton.IconCategory = "SS_list_modify";
            LeftIcon.ColorFilterDisabled = true;

            // Each path is resolved against the BindingContext; LampadeHueRowModel supplies
            // LeftIconImage and the four association flags under these exact names, so renaming
            // either side breaks the link.
            SetBinding(MainTextProperty, new Binding(nameof(MainText)));
            SetBinding(IsRightButtonEnabledProperty, new Binding(nameof(IsRightButtonEnabled)));
            SetBinding(IsSecondRightButtonEnabledProperty, new Binding(nameof(IsSecondRightButtonEnabled)));
            SetBinding(IsThirdRightButtonEnabledProperty, new Binding(nameof(IsThirdRightButtonEnabled)));
            SetBinding(LeftIconImageProperty, new Binding(nameof(LeftIconImage)));
            SetBinding(IsAssociateProperty, new Binding(nameof(IsAssociate)));
            SetBinding(IsGroupAssociateProperty, new Binding(nameof(IsGroupAssociate)));
            SetBinding(IsGroupAssociateFirstRowProperty, new Binding(nameof(IsGroupAssociateFirstRow)));
            SetBinding(IsGroupAssociateLastRowProperty, new Binding(nameof(IsGroupAssociateLastRow)));
            SetBinding(DescriptionMarqueeProperty, new Binding(nameof(DescriptionMarquee)));
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // Dropping the previous subscription cancels an earlier pending reset: with taps at 0
            // s and 3 s the button stays yellow until 8 s instead of turning grey at 5 s.
            _timerDisposable.TryDispose();

            // The highlight is applied before the parent check, so the button changes colour even
            // when the tap is not forwarded.
            RightButton.IconBackgroundColor = Color.FromHex("#FFC006");
            RightButton.IconColor = Color.Black;
            // The Interval callback runs off the UI thread, so the colour reset is marshalled to
            // the main thread. It fires once, 5 s after the tap, unless the next tap disposes it first.
            var timer = Observable.Interval(TimeSpan.FromMilliseconds(5000)).Take(1);
            _timerDisposable = timer.Subscribe(x =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    RightButton.IconBackgroundColor = UIHelper.IconGrayBackground;
                    RightButton.IconColor = Color.White;
                });
            });

            // Parent must be the ByMeList itself; otherwise the tap ends here, after the highlight
            // and the timer have already started.
            var lampadeHueRow = Parent as ByMeList;
            var lampadeHueModel = BindingContext as LampadeHueRowModel;

            if (lampadeHueRow == null)
            {
                return;
            }

            // The event carries the model as well as its LightHue and ApplicationHue, all read at
            // the moment of the tap.
            lampadeHueRow.ByMeList_IconTapped(sender, new LampadeHueRowIconTapped(RowButton.RightButton, lampadeHueModel.LightHue, lampadeHueModel.ApplicationHue, lampadeHueModel));
        }

        protected override void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            var lampadeHueRow = Parent as ByMeList;
            var lampadeHueModel = BindingContext as LampadeHueRowModel;

            if (lampadeHueRow == null)
            {
                return;
            }

            // Forwarded the same way as the first button, but without any highlight or timer.
            lampadeHueRow.ByMeList_IconTapped(sender, new LampadeHueRowIconTapped(RowButton.SecondRightButton, lampadeHueModel.LightHue, lampadeHueModel.ApplicationHue, lampadeHueModel));
        }

        /// <summary>
        /// Third button tap, again forwarded to the parent list with no change to its colours.
        /// </summary>
        protected override void ThirdButtonClicked(object sender, EventArgsButtonClicked e)
        {
            var lampadeHueRow = Parent as ByMeList;
            var lampadeHueModel = BindingContext as LampadeHueRowModel;

            if (lampadeHueRow == null)
            {
                return;
            }

            lampadeHueRow.ByMeList_IconTapped(sender, new LampadeHueRowIconTapped(RowButton.ThirdRightButton, lampadeHueModel.LightHue, lampadeHueModel.ApplicationHue, lampadeHueModel));
        }
        /// <summary>
        /// Holds the subscription of the pending colour reset; only first-button taps replace it,
        /// and the other buttons never touch it.
        /// </summary>
        System.IDisposable _timerDisposable;
    }
}
