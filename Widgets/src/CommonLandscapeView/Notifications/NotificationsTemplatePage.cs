using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Widgets.HeaderFilter;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.LogRow;
using Widgets.BottomNavigation;
using ByMeLib.Helper;
using Comm.IPConnector.ResponseResult;
using ByMeLib.DataModel;
using static ByMeLib.Constants;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Comm.Log;
using SkiaSharp;
using System.Text.RegularExpressions;
using Realms;
using ByMeLib;
using Widgets.Common;
using ByMeLib.Database;
using System.ComponentModel;
using Widgets.ViewModels;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.UserManager;
using ByMeLib.Connections;
using Comm.Model;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.IPConnector.Request;
using Xamarin.Essentials;
using ByMeLib.Interfaces;
using System.Collections;
using System.Globalization;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.Notifications
{
    public sealed class NotificationsTemplatePage : ByMeContentView
    {
        public event EventHandler<FilterButtonClicked> FilterClicked;
        public static event EventHandler<EventArgs> HomeButtonClicked;
        public static event EventHandler<EventArgs> NotificationSystemButtonClicked;
        public static event EventHandler<EventArgs> NotificationAlarmButtonClicked;
        public event EventHandler<EventArgs> SearchButtonClicked;

        /// <summary>
        /// Captured once at construction; all saved last-seen records are keyed by this user.
        /// </summary>
        private readonly string UserId = UserManager.Instance.CurrentUser.PrimaryKey;
        private HeaderFilter.HeaderFilter _headerFilter;
        private ByMeList _notificationsList;
        private List<LogRowModel> _notificationsSource;
        private readonly BaseViewModel _model;
        private readonly bool _isMessagesActive;
        private readonly bool _isNotificationsActive;
        private DeviceInfoData _deviceInfo;
        private IDisposable _byAlarmAggregatorDisposable;
        private Realm _realmInstance;
        private BottomNavigationBar _bottomBar;
        private AbsoluteLayout _absoluteLayout;
        private readonly bool _isAlarmNotification;
        private Label _titleLabel;
        private static bool _isSystemVideoNotification;

        private readonly List<string> _categories;

        private readonly Dictionary<string, NotificationModel> LastSystemNotifications;

        private readonly Dictionary<string, NotificationModel> LastVideoNotifications;

        private IDisposable _subscription;

        public NotificationsTemplatePage(string titlePage, bool isAlarmNotification, bool isMessagesActive = false, bool isNotificationsActive = false)
        {
            _isAlarmNotification = isAlarmNotification;
            _isMessagesActive = isMessagesActive;
            _isNotificationsActive = isNotificationsActive;

            _model = new BaseViewModel();
            LastSystemNotifications = new Dictionary<string, NotificationModel>();
            LastVideoNotifications = new Dictionary<string, NotificationModel>();
            _notificationsSource = new List<LogRowModel>();

            // CreateTemplate opens _realmInstance, so it must run before the loop below reads
            // notification records.
            CreateTemplate(titlePage);

            _categories = new List<string>
            {
                "fault",
                "info",
                "maintenance",
                "upgrade"
            };

            // Seeds the last-seen times per category for both the system and video tables, so
            // IsNewNotification can compare timestamps before any download is saved. Categories
            // with no stored record stay absent, which makes every entry of that category count as
            // new.
            foreach (var category in _categories)
            {
                // Records are cloned so they remain usable after the Realm instance is disposed.
                var notification = Queries.GetNotificationModels(_realmInstance).FirstOrDefault(t => t.ID == NotificationsTemplatePage.GetNotificationType(category, false) && t.UserId == UserId);
                var systemNotification = notification?.Clone<NotificationModel>();
                var videoNotification = Queries.GetNotificationModels(_realmInstance).FirstOrDefault(t => t.ID == NotificationsTemplatePage.GetNotificationType(category, true) && t.UserId == UserId);
                var lastNotification = videoNotification?.Clone<NotificationModel>();

                if (systemNotification != null)
                {
                    LastSystemNotifications[category] = systemNotification;
                }

                if (lastNotification != null)
                {
                    LastVideoNotifications[category] = lastNotification;
                }
            }
        }

        /// <summary>
        /// Sets the shared system pending flag: video gateway logs are checked first, and
        /// automation logs only when no new video entry was found, so a true from the video check
        /// is never overwritten.
        /// </summary>
        public void CheckNewSystemNotifications()
        {
            if(!_isAlarmNotification)
            {
                // Both downloads use the static Download, which resets _isSystemVideoNotification
                // as a side effect.
                Download(Filter.FilterSystemVideo, _categories, null, false).Subscribe(logResponse =>
                {
                    // Result is read only when the response is not an error, so an error response
                    // counts as no new video entry.
                    BottomNavigationBar.IsSystemPendingNotification = !logResponse.IsError() && logResponse.Result.Any(log => IsNewNotification(log, true));
                    if (!BottomNavigationBar.IsSystemPendingNotification)
                    {
                        Download(Filter.FilterSystemAutomation, _categories, null, false).Subscribe(a =>
                        {
                            BottomNavigationBar.IsSystemPendingNotification = !a.IsError() && a.Result.Any(log => IsNewNotification(log, false));
                        }, ex =>
                        {
                            Comm.Common.Utils.TraceException(ex);
                        });
                    }
                }, ex =>
                {
                    Comm.Common.Utils.TraceException(ex);
                });
            }
        }

        private void CreateTemplate(string titlePage)
        {
            _absoluteLayout = new AbsoluteLayout
            {
                BackgroundColor = UIHelper.DarkGray,
            };

            _titleLabel = new Label
            {
                Text = titlePage,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = UIMeasure.BigFontSize_Default,
                TextColor = Color.White
            };

            _headerFilter = new Widgets.HeaderFilter.HeaderFilter();

            _notificationsList = new ByMeList(ListViewCachingStrategy.RetainElement)
            {
                BackgroundColor = Color.Transparent
            };

            double titlePageY = 0;
            double titlePageX = 0;
            double filterY = 0;
            double filterWidth = UIMeasure.DeviceWidth;
            double filterHeight = 0;
            double notificationListX = 0;
            double notificationListY = 0;
            double notificationListWidth = 0;
            double notificationListHeight = 0;

            _titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;

            switch (UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.mobile:
                    titlePageY = UIMeasure.DeviceHeight * 0.05;
                    filterY = UIMeasure.DeviceHeight * 0.131;
                    filterHeight = UIMeasure.DeviceHeight * 0.094;
                    notificationListY = UIMeasure.DeviceHeight * 0.289;
                    notificationListWidth = UIMeasure.DeviceWidth * 0.958;
                    notificationListHeight = UIMeasure.DeviceHeight - UIMeasure.FooterHeight - notificationListY;
                    _titleLabel.TextColor = Color.White;
                    _titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                    break;
                case ByMeLib.DeviceType.mts4:
                    titlePageY = UIMeasure.DeviceHeight * 0.033344;
                    titlePageX = UIMeasure.DeviceWidth * 0.03;
                    filterY = UIMeasure.DeviceHeight * 0.12;
                    filterHeight = UIMeasure.DeviceHeight * 0.12504;
                    notificationListX = UIMeasure.DeviceWidth * 0.06;
                    notificationListY = UIMeasure.DeviceHeight * 0.271;
                    notificationListWidth = UIMeasure.DeviceWidth * 0.895;
                    notificationListHeight = UIMeasure.DeviceHeight * 0.625;
                    _titleLabel.TextColor = Color.White;
                    _titleLabel.HorizontalOptions = LayoutOptions.Start;
                    break;
                case ByMeLib.DeviceType.mts7:
                case ByMeLib.DeviceType.mts10:
                    titlePageY = UIMeasure.DeviceHeight * 0.04;
                    titlePageX = UIMeasure.DeviceWidth * 0.06;
                    filterY = UIMeasure.DeviceHeight * 0.125;
                    filterHeight = UIMeasure.DeviceHeight * 0.125;
                    notificationListX = UIMeasure.DeviceWidth * 0.06;
                    notificationListY = UIMeasure.DeviceHeight * 0.31;
                    notificationListWidth = UIMeasure.DeviceWidth * 0.88;
                    notificationListHeight = UIMeasure.DeviceHeight * 0.59;
                    break;
                case ByMeLib.DeviceType.tablet16_9:
                    titlePageY = UIMeasure.DeviceHeight * 0.06;
                    titlePageX = UIMeasure.DeviceWidth * 0.06;
                    filterY = UIMeasure.DeviceHeight * 0.139;
                    filterHeight = UIMeasure.DeviceHeight * 0.118;
                    notificationListX = UIMeasure.DeviceWidth * 0.06;
                    notificationListY = UIMeasure.DeviceHeight * 0.271;
                    notificationListWidth = UIMeasure.DeviceWidth * 0.879;
                    notificationListHeight = UIMeasure.DeviceHeight - UIMeasure.FooterHeight - notificationListY;
                    break;
                case ByMeLib.DeviceType.tablet4_3:
                    titlePageY = UIMeasure.DeviceHeight * 0.06;
                    titlePageX = UIMeasure.DeviceWidth * 0.055;
                    filterY = UIMeasure.DeviceHeight * 0.132;
                    filterHeight = UIMeasure.DeviceHeight * 0.113;
                    notificationListX = UIMeasure.DeviceWidth * 0.052;
                    notificationListY = UIMeasure.DeviceHeight * 0.259;
                    notificationListWidth = UIMeasure.DeviceWidth * 0.900;
                    notificationListHeight = UIMeasure.DeviceHeight - UIMeasure.FooterHeight - notificationListY;
                    break;
            }

            if (UIMeasure.DeviceType == ByMeLib.DeviceType.mobile)
            {
                AbsoluteLayout.SetLayoutBounds(_titleLabel, new Rectangle(titlePageX, titlePageY, UIMeasure.DeviceWidth, _titleLabel.Height));
                AbsoluteLayout.SetLayoutFlags(_titleLabel, AbsoluteLayoutFlags.None);
            }
            else
            {
                AbsoluteLayout.SetLayoutBounds(_titleLabel, new Rectangle(titlePageX, titlePageY, _titleLabel.Width, _titleLabel.Height));
                AbsoluteLayout.SetLayoutFlags(_titleLabel, AbsoluteLayoutFlags.None);
            }

            AbsoluteLayout.SetLayoutBounds(_headerFilter, new Rectangle(0, filterY, filterWidth, filterHeight));
            AbsoluteLayout.SetLayoutFlags(_headerFilter, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(_notificationsList, new Rectangle(notificationListX, notificationListY, notificationListWidth, notificationListHeight));
            AbsoluteLayout.SetLayoutFlags(_notificationsList, AbsoluteLayoutFlags.None);

            _absoluteLayout.Children.Add(_titleLabel);
            _absoluteLayout.Children.Add(_headerFilter);
            _absoluteLayout.Children.Add(_notificationsList);

            _realmInstance = ByMeRealmProvider.GetRealm();
            _deviceInfo = Queries.GetDeviceInfo(_realmInstance).FirstOrDefault()?.ToUnmanaged() as DeviceInfoData;

            if (!_model.IsMts)
            {
                CreateBottomBar(false);
                // Category 51 aggregators drive whether the alarm button is shown; the callback
                // also runs once with the initial results.
                _byAlarmAggregatorDisposable = Queries.GetAggregators(_realmInstance).Where(agg => agg.AggregatorCategory == 51).SubscribeForNotifications(ByAlarmAggregatorCallback);
                if (_isAlarmNotification)
                {
                    // An alarm page shows the badge of the other page type, system messages, and
                    // the reverse on the system page.
                    _bottomBar.IsMessageNotificationButton = BottomNavigationBar.IsSystemPendingNotification;
                }
                else
                {
                    _bottomBar.IsAlarmNotificationButton = BottomNavigationBar.IsAlarmPendingNotification;
                }
            }


            Content = _absoluteLayout;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // On phones a title wider than the screen is moved up and centered so it fits once it
            // has been measured.
            if (_titleLabel.Width >= UIMeasure.DeviceWidth && UIMeasure.DeviceType == ByMeLib.DeviceType.mobile)
            {
                double titlePageY = UIMeasure.DeviceHeight * 0.025;

                _titleLabel.HorizontalTextAlignment = TextAlignment.Center;

                AbsoluteLayout.SetLayoutBounds(_titleLabel, new Rectangle(0, titlePageY, UIMeasure.DeviceWidth, _titleLabel.Height));
            }
        }
        private void ByAlarmAggregatorCallback(IRealmCollection<AggregatorModel> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                return;
            }

            var aggregator = sender.FirstOrDefault();

            if (!_model.IsMts)
            {
                // A record from a closed Realm must not be read, so the button is hidden instead.
                if (aggregator?.Realm != null && !aggregator.Realm.IsClosed)
                {
                    _bottomBar.IsAlarmVisibleButton = aggregator.ItemsCount > 0;
                }
                else
                {
                    _bottomBar.IsAlarmVisibleButton = false;
                }
            }
        }

        private void SubscribeToSeldatixQueries()
        {
            // The constructor already subscribes when the bottom bar exists, so this queues a
            // subscription only when none is held, such as in IsMts mode.
            if (_byAlarmAggregatorDisposable == null)
            {
                RealmAsyncServiceProvider.Instance.QueueSubscriptionAsync<AggregatorModel>(
                    r => Queries.GetAggregators(r)
                                .Where(agg => agg.AggregatorCategory == 51),
                    ByAlarmAggregatorCallback).ContinueWith((Task<DisposableSubscription> x) =>
                    {
                        // The subscription is stored once the queued task finishes; until then a
                        // second call could queue another one.
                        return _byAlarmAggregatorDisposable = x.Result;
                    });
            }
            else
            {
                LogBroker.Instance.TraceDebug("Subscription to SELDATIX aggregator for NotificationsTemplatePage already done");
            }
        }

        private void CreateBottomBar(bool isAlarmVisibleButton)
        {
            _bottomBar = new BottomNavigationBar();

            // Anchored at the bottom center across the full width, with a fixed footer height.
            AbsoluteLayout.SetLayoutBounds(_bottomBar, new Rectangle(0.5, 1, 1, UIMeasure.FooterHeight));
            AbsoluteLayout.SetLayoutFlags(_bottomBar, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);

            _bottomBar.BackgroundColor = UIHelper.DarkMoney;
            _bottomBar.IsMessageActiveButton = _isMessagesActive;
            _bottomBar.IsAlarmVisibleButton = isAlarmVisibleButton;
            _bottomBar.IsAlarmActiveButton = _isNotificationsActive;
            _bottomBar.IsAlarmNotificationButton = BottomNavigationBar.IsAlarmPendingNotification;
            _bottomBar.HomeClicked += HomeClicked;
            _bottomBar.MessageClicked += MessageClicked;
            _bottomBar.AlarmClicked += NotificationClicked;
            _bottomBar.SearchClicked += SearchClicked;


            _bottomBar.PropertyChanged += BottomBar_PropertyChanged;

            _absoluteLayout.Children.Add(_bottomBar);
        }

        /// <summary>
        /// Keeps the badge for the page that is currently open turned off, even if another part of
        /// the app sets it on.
        /// </summary>
        private void BottomBar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BottomNavigationBar.IsMessageNotificationButton) && !_isAlarmNotification)
            {
                _bottomBar.IsMessageNotificationButton = false;
            }

            if (e.PropertyName == nameof(BottomNavigationBar.IsAlarmNotificationButton) && _isAlarmNotification)
            {
                _bottomBar.IsAlarmNotificationButton = false;
            }
        }

        public void OnAppearing()
        {
            ByMeLibUtils.ResetImmersiveMode();
            SubscribeToSeldatixQueries();
        }

        public void OnDisappearing()
        {
        }

        public void AddFilters(List<Filter> filters, Filter mainCategorySelected, Filter categorySelected)
        {
            _headerFilter.AddFilters(filters, mainCategorySelected, categorySelected);
            // Removing before adding keeps a single handler when AddFilters is called repeatedly.
            _headerFilter.FilterClicked -= OnFilterClicked;
            _headerFilter.FilterClicked += OnFilterClicked;
        }

        public void RemoveFilters()
        {
            _headerFilter.FilterClicked -= OnFilterClicked;
            _headerFilter.RemoveFilters();
        }

        private void OnFilterClicked(object sender, FilterButtonClicked e)
        {
            FilterClicked?.Invoke(this, e);
        }

        private void HomeClicked(object sender, EventArgs e)
        {
            HomeButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public static void HomeClicked()
        {
            HomeButtonClicked?.Invoke(null, EventArgs.Empty);
        }

        private void MessageClicked(object sender, EventArgs e)
        {

            NotificationSystemButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public static void MessageClicked()
        {

            NotificationSystemButtonClicked?.Invoke(null, EventArgs.Empty);
        }

        private void NotificationClicked(object sender, EventArgs e)
        {
            NotificationAlarmButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public static void NotificationClicked()
        {
            NotificationAlarmButtonClicked?.Invoke(null, EventArgs.Empty);
        }
        /// <summary>
        /// The counts show how many handlers the static events hold, which can reveal pages that
        /// were never unsubscribed.
        /// </summary>
        public static int NumberOfSubscriptionNotificationAlarmButtonClicked()
        {
            return NotificationAlarmButtonClicked?.GetInvocationList().Length ?? 0;

        }
        public static int NumberOfSubscriptionHomeClicked()
        {
            return HomeButtonClicked?.GetInvocationList().Length ?? 0;

        }

        private void SearchClicked(object sender, EventArgs e)
        {
            SearchButtonClicked?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the list from the gateway result. A non-empty result clears the pending flags
        /// for this page type and saves the newest timestamps; an empty one shows a single
        /// placeholder row; null leaves the current list unchanged.
        /// </summary>
        public void AddNotifications(IList<GetLogResult> notifications, string gateway, List<string> categories = null)
        {
            // Scrolls back to the top before replacing the items so the new list does not open at
            // the old offset.
            if (_notificationsList.ItemsSource?.Cast<object>().Any() == true)
            {
                _notificationsList.ScrollTo(_notificationsList.ItemsSource?.Cast<object>().FirstOrDefault(), ScrollToPosition.Start, false);
            }

            _notificationsSource.Clear();
            if (notifications != null)
            {
                // Colors are computed before SaveLastNotification runs, so entries newer than the
                // previous visit are still highlighted on this load.
                _notificationsSource = notifications
                                        .Select(x =>
                                        {
                                            var log = new LogRowModel
                                            {
                                                MainTextFormattedString = new List<(string s, Color color)>
                                                {
                                                    (GetMainText(x, gateway), GetMainTextColor(x))
                                                },

                                                DescriptionHtml = Colors.HtmlWhiteFont(GetDateTimeToString(ByMeLibUtils.DateTimeFromUnixTimeStamp(x.Timestamp, TimeZoneInfo.Local.Id, true), _deviceInfo)),
                                                LogCategories = GetFilterFromRequest(x),
                                                LeftIconColor = GetIconColor(x)
                                            };
                                            return log;
                                        }).ToList();

                if (notifications.Count != 0)
                {
                    if (_isAlarmNotification)
                    {
                        BottomNavigationBar.IsAlarmPendingNotification = false;
                        if (!_model.IsMts)
                        {
                            _bottomBar.IsAlarmNotificationButton = false;
                        }
                        else
                        {
                            // With IsMts no bottom bar is created, so the state is shown through
                            // the platform system bar service.
                            MainThread.BeginInvokeOnMainThread(() => DependencyService.Get<ByMeLib.Interfaces.ISystembarManager>()?.SetNotificationsButtonStatus("ACTIVE"));
                        }

                    }
                    else
                    {
                        BottomNavigationBar.IsSystemPendingNotification = false;
                        if (!_model.IsMts)
                        {
                            _bottomBar.IsMessageNotificationButton = false;
                        }
                        else
                        {
                            MainThread.BeginInvokeOnMainThread(() => DependencyService.Get<ByMeLib.Interfaces.ISystembarManager>()?.SetMessageButtonStatus("ACTIVE"));
                        }

                    }
                    SaveLastNotification(notifications, categories);
                }
                else
                {
                    _notificationsSource.Add(new LogRowModel
                    {
                        MainText = new List<(string s, Color color)>()
                        {
                            (AppResources.NoNotificationTitle, Color.FromHex("#9e9e9e"))
                        },
                        Description = new List<(string s, Color color)>
                        {
                            (AppResources.NoNotificationSubtitle, Color.FromHex("#9e9e9e"))
                        },
                        LogCategories = Filter.FilterSystemInfo,
                        LeftIconColor = SKColors.White
                    });
                }
                _notificationsList.ItemsSource = _notificationsSource;
                if (ByMeLibUtils.IsCurrentlyInImmersiveMode())
                {
                    ByMeLibUtils.ResetImmersiveMode();
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug("source notifications is null, unable to proceed");
            }
        }

        /// <summary>
        /// Stores, per category, the timestamp of the newest notification so later loads can tell
        /// which entries are unseen. Alarm pages and calls without categories store a single record
        /// with ID 0 holding the newest timestamp overall.
        /// </summary>
        private void SaveLastNotification(IList<GetLogResult> notifications, List<string> categories)
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                // Descending order makes FirstOrDefault return the newest entry; a category with
                // no entries keeps its stored record.
                var orderNotification = notifications.OrderByDescending(x => x.Timestamp);
                if (categories != null && !_isAlarmNotification)
                {
                    foreach (var category in categories)
                    {
                        var id = NotificationsTemplatePage.GetNotificationType(category, _isSystemVideoNotification);
                        // ID 9 means the category has no table slot, so nothing is saved for it.
                        if (id == 9)
                        {
                            LogBroker.Instance.TraceDebug("Category " + category + " doesn't managed");
                            continue;
                        }
                        if (!orderNotification.Any(c => c.Category == category))
                        {
                            continue;
                        }
                        var notificationModel = new NotificationModel
                        {
                            PrimaryKey = NotificationModel.CreateNotificationPrimaryKey(UserId, id),
                            ID = id,
                            Time = orderNotification.FirstOrDefault(c => c.Category == category)?.Timestamp,
                            Category = category,
                            UserId = UserId,
                        };
                        // Adding with update set to true overwrites the existing record with the
                        // same primary key instead of failing on a duplicate.
                        realm.Write(() => realm.Add(notificationModel, true));
                        if (_isSystemVideoNotification)
                        {
                            // The in-memory cache is updated together with the database so
                            // highlighting switches off without reloading.
                            LastVideoNotifications[category] = notificationModel.Clone<NotificationModel>();
                        }
                        else
                        {
                            LastSystemNotifications[category] = notificationModel.Clone<NotificationModel>();
                        }
                    }
                }
                else
                {
                    var alarmNotificationModel = new NotificationModel
                    {
                        PrimaryKey = NotificationModel.CreateNotificationPrimaryKey(UserId, 0),
                        ID = 0,
                        UserId = UserId,
                        Time = orderNotification.FirstOrDefault()?.Timestamp,
                    };
                    realm.Write(() => realm.Add(alarmNotificationModel, true));
                }
            }
            catch (Exception ex)
            {
                Comm.Common.Utils.TraceException(ex);
            }
            finally
            {
                // This Realm was opened just for this save and is released even when the write
                // fails.
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Maps a category to the stored record ID: 1 to 4 for system, 5 to 8 for video, and 9 for
        /// null or unknown categories. ID 0 is used for the alarm record, so the ranges must not
        /// overlap. For example "maintenance" gives 4 for system and 8 for video.
        /// </summary>
        public static int GetNotificationType(string category, bool isSystemVideoNotification)
        {
            if (category != null)
            {
                if (isSystemVideoNotification)
                {
                    switch (category)
                    {
                        case "fault":
                            return 5;
                        case "info":
                            return 6;
                        case "maintenance":
                            return 8;
                        case "upgrade":
                            return 7;
                    }
                }
                else
                {
                    switch (category)
                    {
                        case "fault":
                            return 1;
                        case "info":
                            return 2;
                        case "maintenance":
                            return 4;
                        case "upgrade":
                            return 3;
                    }
                }
                return 9;
            }

            return 9;
        }

        private Color GetMainTextColor(GetLogResult log)
        {
            Color mainTextColor;
            if (log.Category == "byalarm_alarm")
            {
                mainTextColor = UIHelper.IconAlarmRed;
            }
            else if (log.Category == "byalarm_operation" || IsNewNotification(log, _isSystemVideoNotification) && !_isAlarmNotification)
            {
                mainTextColor = UIHelper.Yellow;
            }
            else
            {
                mainTextColor = Color.White;
            }
            return mainTextColor;
        }

        private SKColor GetIconColor(GetLogResult log)
        {
            SKColor iconColor = SKColors.White;

            if (log.Category == "byalarm_alarm")
            {
                SKColor.TryParse("#ed4645", out iconColor);
            }
            else if (log.Category == "byalarm_operation" || IsNewNotification(log, _isSystemVideoNotification) && !_isAlarmNotification)
            {
                SKColor.TryParse("#FFC006", out iconColor);
            }

            return iconColor;
        }

        /// <summary>
        /// A log counts as new when its timestamp is later than the stored last-seen time, or when
        /// its category has no stored record. With a stored time of 1000, a log at 1001 is new and
        /// one at 1000 is not; a null stored time makes the comparison false.
        /// </summary>
        private bool IsNewNotification(GetLogResult log, bool isSystemVideoNotification)
        {
            var lastNotifications = isSystemVideoNotification ? LastVideoNotifications : LastSystemNotifications;

            if (lastNotifications.ContainsKey(log.Category))
            {
                return log.Timestamp > lastNotifications[log.Category]?.Time;
            }
            return true;
        }

        /// <summary>
        /// Builds the time and date text using the gateway's hour and date formats, with the
        /// invariant culture so separators never depend on the device locale. A 12-hour time of
        /// 15:05:09 on 3 April gives "03:05:09 PM 03/04/yyyy" with the day-first format. Without
        /// device info it falls back to 24-hour, day first.
        /// </summary>
        private static string GetDateTimeToString(DateTime dateTime, DeviceInfoData deviceInfo)
        {
            string result;
            if (deviceInfo != null)
            {
                HourFormat hourFormat = (HourFormat)deviceInfo.HourFormat;
                DateFormat dateFormat = (DateFormat)deviceInfo.DateFormat;

                var partOfDay = " ";
                if (hourFormat == HourFormat.Twelve)
                {
                    partOfDay = dateTime.TimeOfDay.Hours >= 12 ? " PM " : " AM ";
                }
                result = dateTime.ToString(hourFormat == HourFormat.TwentyFour ? "HH:mm:ss" : "hh:mm:ss", CultureInfo.InvariantCulture) + partOfDay + dateTime.ToString(dateFormat == DateFormat.GGMMAA ? "dd/MM/yyyy" : "MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                result = dateTime.ToString("HH:mm:ss dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            return Colors.HtmlWhiteFont(result ?? "");
        }

        private static string GetMainText(GetLogResult log, string gateway)
        {
            string message = LangDictionaryManager.Instance.GetLocalizedString(log.Dictkey, gateway)
                             ?? DataManager.GetTranslation(log.Dictkey);

            List<string> parameters = log.Params.GetParams();

            // Placeholders are numbered from 1: the first parameter replaces "{{P1}}", the second
            // "{{P2}}", and so on.
            for (int index = 0; index < parameters.Count; index++)
            {
                string paramToFind = "{{" + string.Format("P{0}", index + 1) + "}}";

                // The pattern is a regular expression, so the braces are read as literal text here
                // because they are not followed by a repeat count.
                message = Regex.Replace(message, paramToFind, parameters[index]);
            }

            return message;
        }

        /// <summary>
        /// Releases the bottom bar, filter, page Realm and both subscriptions; the shared cell
        /// cache is flushed too.
        /// </summary>
        public override void Dispose()
        {
            _bottomBar.TryDispose();
            _headerFilter.FilterClicked -= OnFilterClicked;
            _headerFilter.TryDispose();
            Utils.FastCellCache?.FlushAllCaches();
            _realmInstance.TryDispose();
            _byAlarmAggregatorDisposable.TryDispose();
            _subscription.TryDispose();
        }

        private static Filter GetFilterFromRequest(GetLogResult result)
        {
            Filter selectedFilter;

            switch (result.Category)
            {
                case "info":
                    selectedFilter = Filter.FilterSystemInfo;
                    break;
                case "maintenance":
                    selectedFilter = Filter.FilterSystemMaintenance;
                    break;
                case "upgrade":
                    selectedFilter = Filter.FilterSystemUpgrade;
                    break;
                case "fault":
                    selectedFilter = Filter.FilterSystemFault;
                    break;
                case "byalarm_alarm":
                    selectedFilter = Filter.FilterAlarmAll;
                    break;
                case "byalarm_tamper":
                    selectedFilter = Filter.FilterAlarmTamper;
                    break;
                case "byalarm_fault":
                    selectedFilter = Filter.FilterAlarmFault;
                    break;
                case "byalarm_maintenance":
                    selectedFilter = Filter.FilterAlarmMaintenance;
                    break;
                case "byalarm_operation":
                    selectedFilter = Filter.FilterAlarmOperation;
                    break;
                default:
                    selectedFilter = Filter.FilterNoSelected;
                    break;
            }
            return selectedFilter;
        }


        /// <summary>
        /// Both FilterSystemUpgrade and FilterAlarmUpgrade map to "upgrade"; unknown filters return
        /// a text that matches no category.
        /// </summary>
        public static string GetCategoryFormFilter(Filter filter)
        {
            string result;
            switch (filter)
            {
                case Filter.FilterSystemInfo:
                    result = "info";
                    break;
                case Filter.FilterSystemFault:
                    result = "fault";
                    break;
                case Filter.FilterSystemUpgrade:
                    result = "upgrade";
                    break;
                case Filter.FilterSystemMaintenance:
                    result = "maintenance";
                    break;
                case Filter.FilterAlarmFault:
                    result = "byalarm_fault";
                    break;
                case Filter.FilterAlarmOperation:
                    result = "byalarm_operation";
                    break;
                case Filter.FilterAlarmMaintenance:
                    result = "byalarm_maintenance";
                    break;
                case Filter.FilterAlarmTamper:
                    result = "byalarm_tamper";
                    break;
                case Filter.FilterAlarmUpgrade:
                    result = "upgrade";
                    break;
                case Filter.FilterAlarmAll:
                    result = "byalarm_alarm";
                    break;
                default:
                    result = "No category selected";
                    break;
            }
            return result;
        }

        public void DownloadNotification(Filter mainCategory, List<string> categories, string passCode = null)
        {
            _subscription.TryDispose();
            var isSystemVideoNotification = mainCategory == Filter.FilterSystemVideo;
            // Any previous download is disposed first, so a late response from an earlier filter
            // cannot overwrite the list for the newer one.
            _subscription = Download(mainCategory, categories, passCode).Subscribe(logResponse =>
            {
                // Responses arrive on the broker's thread; list and bottom-bar updates must run on
                // the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // An error response is shown as an empty result, which yields the "no
                    // notifications" placeholder row instead of stale entries.
                    _isSystemVideoNotification = isSystemVideoNotification;
                    AddNotifications(logResponse.IsError() ? new List<GetLogResult>() : logResponse.Result, logResponse.Source, categories);
                });
            }, _ =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    AddNotifications(new List<GetLogResult>(), null, categories);
                });
            });
        }


        public static IObservable<GetLogResponse> Download(Filter mainCategory, List<string> categories, string passCode = null, bool onlyOneNotification = false)
        {

            return Observable.Create<GetLogResponse>(observer =>
            {
                string msgId = string.Empty;
                // The response listener is subscribed before the request is sent so a fast reply
                // cannot be missed; the filter compares against msgId, which is only assigned
                // after GetLog returns, so any response arriving before that is compared against
                // an empty id.
                var disposable = Observable.FromEventPattern<EventArgs>(
                    m => IPConnectorBroker.Instance.OnGetLog += new IPConnectorBroker.IPConnectorBroker_OnGetLogResponse(m),
                    m => IPConnectorBroker.Instance.OnGetLog -= new IPConnectorBroker.IPConnectorBroker_OnGetLogResponse(m)
                ).Where(r =>
                    (r.EventArgs as OnResponseArgs) is OnResponseArgs a
                    && a.Response.Msgid == msgId
                ).Select(e => (e.EventArgs as OnResponseArgs)?.Response as GetLogResponse)
                .Take(1).Timeout(TimeSpan.FromSeconds(20)).Subscribe(observer);

                Gateway.GatewayTypes type = Gateway.GatewayTypes.byme;
                // This static flag is reset on every download and read later by
                // SaveLastNotification, GetMainTextColor and GetIconColor, so it reflects the most
                // recent Download call from any page instance, not necessarily the one whose
                // results are being shown.
                _isSystemVideoNotification = false;
                switch (mainCategory)
                {
                    case Filter.FilterSystemAutomation:
                        type = Gateway.GatewayTypes.byme_plus;
                        break;
                    case Filter.FilterSystemVideo:
                        type = Gateway.GatewayTypes.videodoor;
                        _isSystemVideoNotification = true;
                        break;
                    case Filter.FilterAlarm:
                    case Filter.FilterAlarmAll:
                        type = Gateway.GatewayTypes.byalarmpro;
                        break;
                }

                // A video download accepts either a videodoor or a videodoor_hub gateway; other
                // types must match exactly. Only the first matching connected gateway is queried.
                var client = type == Gateway.GatewayTypes.videodoor ? ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.videodoor || Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.videodoor_hub) : ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == type);
                // A missing or unhealthy gateway fails the observable immediately; the event
                // subscription is still returned so disposing the result unhooks OnGetLog.
                if (client?.IsConnectAndHealthy() == true)
                {
                    // These are the log levels requested from the gateway; the categories argument
                    // separately selects which notification categories are returned.
                    var requestedCategories = new List<string> { "alarm", "info", "error", "warning" };
                    msgId = client.GetLog(passCode, requestedCategories, categories, onlyOneNotification);
                }
                else
                {
                    observer.OnError(new Exception("gateway not connected"));
                }

                return disposable;
            });
        }
    }
}
