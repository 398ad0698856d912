using System;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeEntry
{
    /// <summary>
    /// Text field of the forms: a ByMeEntry with a button beside it (show/hide for passwords) and, under
    /// it, the error message or, with BottomPlaceholder, the placeholder kept visible once text is typed.
    /// </summary>
    public class CustomEntry : Grid
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string),
            typeof(CustomEntry), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CustomEntry)b)._entry.Text = (string)n);
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool),
            typeof(CustomEntry), false, propertyChanged: (b, o, n) => ((CustomEntry)b).OnIsPasswordChanged((bool)n));
        public static readonly BindableProperty EntryRowProperty = BindableProperty.Create(nameof(EntryRow), typeof(int),
            typeof(CustomEntry), 0, propertyChanged: (b, o, n) => ((CustomEntry)b).PlaceRows());

        readonly ByMeEntry _entry = new ByMeEntry { HorizontalOptions = LayoutOptions.FillAndExpand };
        readonly Label _bottomLabel = new Label { FontSize = 12, IsVisible = false };
        string _errorMessage;
        bool _bottomPlaceholder;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EventArgs> OnNextItemAction;
        public new event EventHandler<FocusEventArgs> Focused;
        public new event EventHandler<FocusEventArgs> Unfocused;

        public CustomEntry()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            TickButton = new CircularButton { IsVisible = false, WidthRequest = 40, HeightRequest = 40 };
            TickButton.Tapped += OnShowPasswordClicked;

            _entry.TextChanged += (s, e) =>
            {
                Text = e.NewTextValue;
                UpdateBottomLabel();
                TextChanged?.Invoke(this, e);
            };
            _entry.Focused += (s, e) => Focused?.Invoke(this, e);
            _entry.Unfocused += (s, e) => Unfocused?.Invoke(this, e);
            _entry.OnNextItemAction += (s, e) => OnNextItemAction?.Invoke(this, e);
            _entry.Completed += (s, e) => _entry.InvokeOnNextImeAction();

            Children.Add(_entry);
            Children.Add(TickButton);
            Children.Add(_bottomLabel);
            PlaceRows();
        }

        /// <summary>The button beside the field; for passwords it shows or hides the text.</summary>
        protected CircularButton TickButton { get; }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        /// <summary>Row of the grid the field sits in; the message goes in the other one.</summary>
        public int EntryRow
        {
            get => (int)GetValue(EntryRowProperty);
            set => SetValue(EntryRowProperty, value);
        }

        public string Placeholder
        {
            get => _entry.Placeholder;
            set { _entry.Placeholder = value; UpdateBottomLabel(); }
        }

        public Color PlaceholderColor
        {
            get => _entry.PlaceholderColor;
            set { _entry.PlaceholderColor = value; UpdateBottomLabel(); }
        }

        /// <summary>Shown in red under the field while not empty.</summary>
        public string ErrorMessage
        {
            get => _errorMessage;
            set { _errorMessage = value; UpdateBottomLabel(); }
        }

        /// <summary>The placeholder stays visible under the field once text is typed.</summary>
        public bool BottomPlaceholder
        {
            get => _bottomPlaceholder;
            set { _bottomPlaceholder = value; UpdateBottomLabel(); }
        }

        public void SetUnfocus() => _entry.Unfocus();

        protected void OnShowPasswordClicked(object sender, EventArgsButtonClicked e)
        {
            if (e.TouchAction == Widgets.Effects.TouchAction.Up)
                _entry.IsPassword = !_entry.IsPassword;
        }

        void OnIsPasswordChanged(bool isPassword)
        {
            _entry.IsPassword = isPassword;
            TickButton.IsVisible = isPassword;
        }

        void PlaceRows()
        {
            int entryRow = EntryRow == 0 ? 0 : 1;
            SetRow(_entry, entryRow);
            SetRow(TickButton, entryRow);
            SetColumn(TickButton, 1);
            SetRow(_bottomLabel, 1 - entryRow);
            SetColumnSpan(_bottomLabel, 2);
        }

        void UpdateBottomLabel()
        {
            if (!string.IsNullOrEmpty(_errorMessage))
            {
                _bottomLabel.Text = _errorMessage;
                _bottomLabel.TextColor = Color.Red;
                _bottomLabel.IsVisible = true;
            }
            else if (_bottomPlaceholder && !string.IsNullOrEmpty(_entry.Text))
            {
                _bottomLabel.Text = _entry.Placeholder;
                _bottomLabel.TextColor = _entry.PlaceholderColor;
                _bottomLabel.IsVisible = true;
            }
            else
                _bottomLabel.IsVisible = false;
        }
    }
}
