/*
 * A list row for sensors that copies values from its bound model onto its child controls: the left
 * icon image and color, the enabled state, colors and icon category of two right buttons, and HTML
 * labels for the title and description. Each bindable property has a change callback that writes
 * the new value into the matching child control. SetBindings binds every property to a path of the
 * same name on the BindingContext, so the row follows whichever model it is bound to.
 * InitializeCell runs the base setup first and then wires the bindings. Button clicks are passed
 * back to the bound SensorsRowModel, tagged with which button was pressed.
 */
using System.ComponentModel;
using Widgets.Common;
using Widgets.CustomButton;
using Xamarin.Forms;
using SkiaSharp.Views.Forms;
using ByMeLib;

namespace Widgets.ByMeListWidget.ByMeRowWidget.SensorRow
{
    public class SensorRow: Row
    {
        #region Bindable Properties

        /// <summary>
        /// Defaults to true, so before any binding supplies a value the property reads as enabled.
        /// The change callback runs only when the value changes, so this default is not itself
        /// pushed into RightButton.IsEnabled.
        /// </summary>
        private static readonly BindableProperty RightButtonEnabledProperty =
            BindableProperty.Create(
                propertyName: nameof(IsRightButtonEnabled),
                returnType: typeof(bool),
                declaringType: typeof(SensorRow),
                defaultValue: true,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnRightButtonEnabledPropertyChanged);

        /// <summary>
        /// The cast assumes the property is only ever set on a SensorRow, which holds because the
        /// field is private to this class.
        /// </summary>
        static void OnRightButtonEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.RightButton.IsEnabled = (bool)newValue;
        }

        /// <summary>
        /// Private, and used mainly so that nameof yields the binding path "IsRightButtonEnabled"
        /// that SetBindings looks up on the model.
        /// </summary>
        bool IsRightButtonEnabled
        {
            get => (bool)GetValue(RightButtonEnabledProperty);
            set => SetValue(RightButtonEnabledProperty, value);
        }

        private static readonly BindableProperty LeftIconImageProperty =
            BindableProperty.Create(
                propertyName: nameof(LeftIconImage),
                returnType: typeof(string),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnLeftIconImagePropertyChanged);

        static void OnLeftIconImagePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow) bindable;
            // The string is handed to the icon unchanged, including null.
            control.LeftIcon.Image = (string)newValue;
        } 

        string LeftIconImage
        {
            get => (string)GetValue(LeftIconImageProperty);
            set => SetValue(LeftIconImageProperty, value);
        }

        /// <summary>
        /// Defaults to white. As with the other properties, the callback fires only on a change, so
        /// the icon's color is left alone until the model supplies a value different from white.
        /// </summary>
        private static readonly BindableProperty LeftIconImageColorProperty =
            BindableProperty.Create(
                propertyName: nameof(LeftIconImageColor),
                returnType: typeof(Color),
                declaringType: typeof(SensorRow),
                defaultValue: Color.White,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnLeftIconImageColorPropertyChanged);

        static void OnLeftIconImageColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            var color = (Color)newValue;
            // ColorSvg takes a SkiaSharp SKColor, so the Xamarin.Forms Color is converted with the
            // SkiaSharp.Views.Forms ToSKColor extension.
            control.LeftIcon.ColorSvg = color.ToSKColor();
        }

        Color LeftIconImageColor
        {
            get => (Color)GetValue(LeftIconImageColorProperty);
            set => SetValue(LeftIconImageColorProperty, value);
        } 

        private static readonly BindableProperty RightButtonBackgroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(RightButtonBackgroundColor),
                returnType: typeof(Color),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnRightButtonBackgroundColorChanged);

        static void OnRightButtonBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            var color = (Color)newValue;
            // Only the background of the first right button is set here. Its foreground color has
            // no property in this class.
            control.RightButton.IconBackgroundColor = color;
        } 

        Color RightButtonBackgroundColor
        {
            get => (Color)GetValue(RightButtonBackgroundColorProperty);
            set => SetValue(RightButtonBackgroundColorProperty, value);
        } 

        private static readonly BindableProperty RightButtonIconCategoryProperty =
            BindableProperty.Create(
                propertyName: nameof(RightButtonIconCategory),
                returnType: typeof(string),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnRightButtonIconCategoryChanged); 
        
        static void OnRightButtonIconCategoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.RightButton.IconCategory = (string)newValue;
        }

        string RightButtonIconCategory
        {
            get => (string)GetValue(RightButtonIconCategoryProperty);
            set => SetValue(RightButtonIconCategoryProperty, value);
        }

        /// <summary>
        /// The second right button gets its own icon category, background, foreground and
        /// visibility properties, each forwarded in the same way as those of the first button.
        /// </summary>
        private static readonly BindableProperty SecondRightButtonIconCategoryProperty =
            BindableProperty.Create(
                propertyName: nameof(SecondRightButtonIconCategory),
                returnType: typeof(string),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnSecondRightButtonIconCategoryChanged);
        
        static void OnSecondRightButtonIconCategoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.SecondRightButton.IconCategory = (string)newValue;
        }
        
        
        string SecondRightButtonIconCategory
        {
            get => (string)GetValue(SecondRightButtonIconCategoryProperty);
            set => SetValue(SecondRightButtonIconCategoryProperty, value);
        }         
        
        
        private static readonly BindableProperty SecondRightButtonBackgroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(SecondRightButtonBackgroundColor),
                returnType: typeof(Color),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnSecondRightButtonBackgroundColorChanged);

        static void OnSecondRightButtonBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.SecondRightButton.IconBackgroundColor = (Color)newValue;
        } 

        Color SecondRightButtonBackgroundColor
        {
            get => (Color) GetValue(SecondRightButtonBackgroundColorProperty);
            set => SetValue(SecondRightButtonBackgroundColorProperty, value);
        }
        
        
        private static readonly BindableProperty SecondRightButtonForegroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(SecondRightButtonForegroundColor),
                returnType: typeof(Color),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnSecondRightButtonForegroundColorChanged);

        static void OnSecondRightButtonForegroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.SecondRightButton.IconColor = (Color)newValue;
        } 

        Color SecondRightButtonForegroundColor
        {
            get => (Color) GetValue(SecondRightButtonForegroundColorProperty);
            set => SetValue(SecondRightButtonForegroundColorProperty, value);
        }
        
        
        /// <summary>
        /// Unlike RightButton, which InitializeCell forces visible, the second button's visibility
        /// comes only from this bound value.
        /// </summary>
        private static readonly BindableProperty SecondRightButtonVisibleProperty =
            BindableProperty.Create(
                propertyName: nameof(IsSecondRightButtonVisible),
                returnType: typeof(bool),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnSecondRightButtonVisibleChanged);

        static void OnSecondRightButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow)bindable;
            control.SecondRightButton.IsVisible = (bool)newValue;
        } 

        bool IsSecondRightButtonVisible
        {
            get => (bool) GetValue(SecondRightButtonVisibleProperty);
            set => SetValue(SecondRightButtonVisibleProperty, value);
        }

        /// <summary>
        /// Public and TwoWay by default, unlike the private OneWay properties above. Through
        /// SetBindings a TwoWay binding can also write the value back to the model.
        /// </summary>
        public static BindableProperty MainTextProperty =
            BindableProperty.Create(
                propertyName: nameof(MainText),
                returnType: typeof(string),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnMainTextPropertyChanged);

        static void OnMainTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow) bindable;

            // A null value returns early and leaves the labels as they were, so clearing the text
            // does not bring back the plain Title label.
            if (newValue == null)
                return;

            // Switches from the plain Title label to the HTML label and keeps it to a single line.
            control.Title.IsVisible = false;
            control.TitleSensorHtml.IsVisible = true;
            control.TitleSensorHtml.IsSingleLine = true;

            // Stores newValue on the property and then reads it back for the label, so the label's
            // text ends up equal to newValue.
            control.MainText = (string)newValue;
            control.TitleSensorHtml.Text = control.MainText;

            // Only phones reserve space on the right of the title, which keeps the single-line
            // text clear of the right-hand buttons.
            if (Constants.UIMeasure.DeviceType == DeviceType.Phone)
            {
                // Thickness is a struct, so Margin returns a copy. The copy is edited and assigned
                // back, and an in-place change would be lost. Left, top and bottom are kept and
                // only Right is replaced.
                var margin = control.TitleSensorHtml.Margin;
                // For example, with a DeviceWidth of 375 the right margin becomes 375 × 0.13 =
                // 48.75.
                margin.Right = Constants.UIMeasure.DeviceWidth * 0.13;
                control.TitleSensorHtml.Margin = margin;
            }
        } 

        public string MainText
        {
            get => (string)GetValue(MainTextProperty);
            set => SetValue(MainTextProperty, value);
        }

        public static BindableProperty DescriptionProperty =
            BindableProperty.Create(
                propertyName: nameof(Description),
                returnType: typeof(string),
                declaringType: typeof(SensorRow),
                defaultValue: default,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnDescriptionPropertyChanged);

        /// <summary>
        /// Follows the same pattern as MainText but does not force a single line. The description
        /// wraps by word, as set in InitializeCell.
        /// </summary>
        static void OnDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SensorRow) bindable;

            // As with MainText, null keeps the current label state instead of hiding the HTML
            // label.
            if (newValue == null)
                return;

            control.DescriptionText.IsVisible = false;
            control.DescriptionSensorHtml.IsVisible = true;

            control.Description = (string)newValue;
            control.DescriptionSensorHtml.Text = control.Description;
        } 

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        #endregion

        #region Bindings setters

        /// <summary>
        /// Each Binding has no explicit source, so it resolves the path against the row's
        /// BindingContext. BindingMode.Default means each property's own default applies: TwoWay
        /// for MainText and Description, OneWay for the rest.
        /// </summary>
        private void SetBindings()
        {
            SetBinding(MainTextProperty, new Binding(nameof(MainText), BindingMode.Default));
            SetBinding(DescriptionProperty, new Binding(nameof(Description), BindingMode.Default));

            SetBinding(LeftIconImageProperty, new Binding(nameof(LeftIconImage), BindingMode.Default));
            SetBinding(LeftIconImageColorProperty, new Binding(nameof(LeftIconImageColor), BindingMode.Default));

            SetBinding(RightButtonBackgroundColorProperty,
                new Binding(nameof(RightButtonBackgroundColor), BindingMode.Default));

            SetBinding(RightButtonIconCategoryProperty,
                new Binding(nameof(RightButtonIconCategory), BindingMode.Default));

            SetBinding(RightButtonEnabledProperty,
                new Binding(nameof(IsRightButtonEnabled), BindingMode.Default));
            
            SetBinding(SecondRightButtonBackgroundColorProperty, new Binding(
                nameof(SecondRightButtonBackgroundColor), BindingMode.Default));

            SetBinding(SecondRightButtonForegroundColorProperty, new Binding(
                nameof(SecondRightButtonForegroundColor), BindingMode.Default));

            SetBinding(SecondRightButtonIconCategoryProperty, new Binding(
                nameof(SecondRightButtonIconCategory), BindingMode.Default));

            SetBinding(SecondRightButtonVisibleProperty, new Binding(
                nameof(IsSecondRightButtonVisible), BindingMode.Default));
        }

        /// <summary>
        /// Shortcut to the HTML title label held by FastCellReusableRowView. The MainText callback
        /// toggles this label and InitializeCell styles it.
        /// </summary>
        public HtmlFormattedLabel TitleSensorHtml => FastCellReusableRowView.TitleHtml;

        /// <summary>
        /// Shortcut to the HTML description label, used the same way by the Description callback.
        /// </summary>
        public HtmlFormattedLabel DescriptionSensorHtml => FastCellReusableRowView.DescriptionTextHtml;

        #endregion
        
        
        /// <summary>
        /// The base setup runs first, then the label styling, and only then the bindings. Values
        /// that arrive through the bindings therefore find the description already set to wrap.
        /// </summary>
        protected override void InitializeCell()
        {
            base.InitializeCell();
            
            DescriptionSensorHtml.LineBreakMode = LineBreakMode.WordWrap;

            SetBindings();

            // The left icon and the first right button are always shown, while the second right
            // button depends on IsSecondRightButtonVisible.
            LeftIcon.IsVisible = true;
            RightButton.IsVisible = true;

            // Makes TestiLayout span three grid columns.
            Grid.SetColumnSpan(TestiLayout, 3);
            
            // Phones and any other non-tablet device get fixed title and description indents. Each
            // Thickness here has a right margin of 0. On phones, a non-null MainText that arrives
            // after this point replaces only the right margin of the title.
            if (Constants.UIMeasure.DeviceType != DeviceType.Tablet)
            {
                TitleSensorHtml.Margin = new Thickness(24, 3, 0, 0);
                DescriptionSensorHtml.Margin = new Thickness(33.75, 0, 0, 0);
            }
        }

        /// <summary>
        /// Expects the BindingContext to be a SensorsRowModel and tells it that the first right
        /// button was pressed. The row keeps no state of its own for the click.
        /// </summary>
        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            ((SensorsRowModel)BindingContext).OnButtonPressed(RowButton.RightButton);
        }

        /// <summary>
        /// Same as above, but reports RowButton.SecondRightButton so the model can tell the two
        /// buttons apart.
        /// </summary>
        protected override void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            ((SensorsRowModel)BindingContext).OnButtonPressed(RowButton.SecondRightButton);
        }
    }
}
