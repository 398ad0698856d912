using System;
using System.Collections.Generic;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.BottomNavigation
{
    /// <summary>
    /// Footer of the notification pages: home, messages (system notifications), alarm
    /// notifications and search. The current page's button is highlighted (Is...ActiveButton); a
    /// red dot on messages or alarm tells of notifications not seen yet. The pending flags are
    /// app-wide (static) and every bar on screen follows them. The ...ButtonAvailable flags guard
    /// against a second tap while the first one's navigation runs: a tap on messages or alarm is
    /// taken only while its flag is true, and clears it; whoever finishes the navigation sets it
    /// back.
    /// </summary>
    public class BottomNavigationBar : ByMeContentView
    {
        public static readonly BindableProperty IsMessageNotificationButtonProperty = Create(nameof(IsMessageNotificationButton));
        public static readonly BindableProperty IsAlarmNotificationButtonProperty = Create(nameof(IsAlarmNotificationButton));
        public static readonly BindableProperty IsMessageActiveButtonProperty = Create(nameof(IsMessageActiveButton));
        public static readonly BindableProperty IsAlarmActiveButtonProperty = Create(nameof(IsAlarmActiveButton));
        public static readonly BindableProperty IsAlarmVisibleButtonProperty = Create(nameof(IsAlarmVisibleButton), true);

        static BindableProperty Create(string name, bool value = false) =>
            BindableProperty.Create(name, typeof(bool), typeof(BottomNavigationBar), value,
                propertyChanged: (b, o, n) => ((BottomNavigationBar)b).Update());

        static readonly List<WeakReference<BottomNavigationBar>> Bars = new List<WeakReference<BottomNavigationBar>>();
        static bool _isAlarmPendingNotification;
        static bool _isSystemPendingNotification;

        public static bool IsAlarmNotificationButtonAvailable { get; set; } = true;
        public static bool IsSystemNotificationButtonAvailable { get; set; } = true;

        public static bool IsAlarmPendingNotification
        {
            get => _isAlarmPendingNotification;
            set
            {
                _isAlarmPendingNotification = value;
                ForEachBar(bar => bar.IsAlarmNotificationButton = value);
            }
        }

        public static bool IsSystemPendingNotification
        {
            get => _isSystemPendingNotification;
            set
            {
                _isSystemPendingNotification = value;
                ForEachBar(bar => bar.IsMessageNotificationButton = value);
            }
        }

        static void ForEachBar(Action<BottomNavigationBar> action)
        {
            var bars = new List<BottomNavigationBar>();
            lock (Bars)
            {
                Bars.RemoveAll(r => !r.TryGetTarget(out _));
                foreach (var r in Bars)
                    if (r.TryGetTarget(out var bar))
                        bars.Add(bar);
            }
            if (bars.Count > 0)
                Device.BeginInvokeOnMainThread(() => bars.ForEach(action));
        }

        readonly CircularButton _homeButton;
        readonly CircularButton _messageButton;
        readonly CircularButton _alarmButton;
        readonly CircularButton _searchButton;
        readonly BoxView _messageDot;
        readonly BoxView _alarmDot;
        readonly Grid _grid;

        public event EventHandler HomeClicked;
        public event EventHandler MessageClicked;
        public event EventHandler AlarmClicked;
        public event EventHandler SearchClicked;

        public BottomNavigationBar()
        {
            _homeButton = new CircularButton { IconCategory = "SS_home", AutomationId = "BottomBarHome" };
            _messageButton = new CircularButton { IconCategory = "SS_mess_nuovo", AutomationId = "BottomBarMessages" };
            _alarmButton = new CircularButton { IconCategory = "SS_notifi", AutomationId = "BottomBarAlarm" };
            _searchButton = new CircularButton { IconCategory = "SS_search", AutomationId = "BottomBarSearch" };
            _homeButton.Clicked += (s, e) => HomeClicked?.Invoke(this, EventArgs.Empty);
            _messageButton.Clicked += (s, e) => OnMessageTapped();
            _alarmButton.Clicked += (s, e) => OnAlarmTapped();
            _searchButton.Clicked += (s, e) => SearchClicked?.Invoke(this, EventArgs.Empty);
            _messageDot = NewDot();
            _alarmDot = NewDot();

            _grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            foreach (var view in new View[] { _homeButton, _messageButton, _alarmButton, _searchButton })
            {
                _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                _grid.Children.Add(view, _grid.ColumnDefinitions.Count - 1, 0);
            }
            _grid.Children.Add(_messageDot, 1, 0);
            _grid.Children.Add(_alarmDot, 2, 0);
            Content = _grid;

            IsMessageNotificationButton = IsSystemPendingNotification;
            IsAlarmNotificationButton = IsAlarmPendingNotification;
            lock (Bars)
                Bars.Add(new WeakReference<BottomNavigationBar>(this));
            Update();
        }

        static BoxView NewDot() => new BoxView
        {
            Color = UIHelper.IconAlarmRed,
            WidthRequest = 10,
            HeightRequest = 10,
            CornerRadius = 5,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Start,
            TranslationX = 14,
            Margin = new Thickness(0, 6, 0, 0),
            InputTransparent = true
        };

        /// <summary>Red dot on messages: system notifications not seen yet.</summary>
        public bool IsMessageNotificationButton { get => (bool)GetValue(IsMessageNotificationButtonProperty); set => SetValue(IsMessageNotificationButtonProperty, value); }
        /// <summary>Red dot on alarm: alarm notifications not seen yet.</summary>
        public bool IsAlarmNotificationButton { get => (bool)GetValue(IsAlarmNotificationButtonProperty); set => SetValue(IsAlarmNotificationButtonProperty, value); }
        public bool IsMessageActiveButton { get => (bool)GetValue(IsMessageActiveButtonProperty); set => SetValue(IsMessageActiveButtonProperty, value); }
        public bool IsAlarmActiveButton { get => (bool)GetValue(IsAlarmActiveButtonProperty); set => SetValue(IsAlarmActiveButtonProperty, value); }
        public bool IsAlarmVisibleButton { get => (bool)GetValue(IsAlarmVisibleButtonProperty); set => SetValue(IsAlarmVisibleButtonProperty, value); }

        void OnMessageTapped()
        {
            if (!IsSystemNotificationButtonAvailable)
                return;
            IsSystemNotificationButtonAvailable = false;
            MessageClicked?.Invoke(this, EventArgs.Empty);
        }

        void OnAlarmTapped()
        {
            if (!IsAlarmNotificationButtonAvailable)
                return;
            IsAlarmNotificationButtonAvailable = false;
            AlarmClicked?.Invoke(this, EventArgs.Empty);
        }

        void Update()
        {
            if (_grid == null)
                return;
            _messageButton.IsActive = IsMessageActiveButton;
            _alarmButton.IsActive = IsAlarmActiveButton;
            _alarmButton.IsVisible = IsAlarmVisibleButton;
            _messageDot.IsVisible = IsMessageNotificationButton;
            _alarmDot.IsVisible = IsAlarmVisibleButton && IsAlarmNotificationButton;
        }

        public override void Dispose()
        {
            lock (Bars)
                Bars.RemoveAll(r => !r.TryGetTarget(out var bar) || bar == this);
            HomeClicked = MessageClicked = AlarmClicked = SearchClicked = null;
        }
    }
}
