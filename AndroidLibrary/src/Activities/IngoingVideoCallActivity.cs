/*
 * Shows a full-screen landscape screen for an incoming video call and drives the call through
 * DratazaEngine. Every resume reads the caller details from the current intent and picks a ringing
 * layout (answer button and spinner) or an in-call layout (mic button). A broadcast receiver
 * registered in OnCreate passes "drataza.close" and "UpdateCallLabel" broadcasts to handlers that
 * send the task to the back or refresh the caller info. Favourite commands are loaded from Realm
 * queries on each resume into a grid, with live subscriptions that refresh their icons, and are
 * torn down on pause. Rx interval timers give a 90-second unanswered timeout, a 3-second delay
 * before leaving after hang-up, and a 3-second highlight of the door-open button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidLibrary.DependencyServices;
using AndroidLibrary.Fragment;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Interfaces;
using ByMeLib.Resx;
using Comm.Log;
using Com.Airbnb.Lottie;
using Xamarin.Forms;
using Drataza.Android;
using SkiaSharp.Views.Forms;
using Widgets;
using Widgets.ByMeGridWidget;
using Widgets.Common.CommonBehaviour;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Android.Media;
using AndroidX.Core.Text;
using AndroidX.GridLayout.Widget;
using Color = Android.Graphics.Color;
using GridLayout = AndroidX.GridLayout.Widget.GridLayout;
using ImageButton = Android.Widget.ImageButton;
using Space = Android.Widget.Space;
using View = Android.Views.View;
using Realms;
using System.Reactive.Disposables;
using Comm.Common;

namespace AndroidLibrary.Activities
{
    /// <summary>
    /// With SingleTask launch mode, a later call intent reaches the running instance through
    /// OnNewIntent instead of creating a second one. The call-ending paths hide the screen with
    /// MoveTaskToBack rather than Finish.
    /// </summary>
    [Activity(Label = "VIEW", Theme = "@style/AppTheme",
             TaskAffinity = "", ExcludeFromRecents = true, LaunchMode = LaunchMode.SingleTask,
      ScreenOrientation  = ScreenOrientation.Landscape)]
    public class IngoingVideoCallActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// One instance is shared by all activity instances; it switches the display on in OnResume
        /// and off in OnPause.
        /// </summary>
        private static readonly DisplayAndroid Display = new DisplayAndroid();

        private Drawable _greyCircle;
        /// <summary>
        /// This drawable and _yellowCircle are swapped in as the background of the settings and
        /// favourites toggle buttons: yellow while the panel is open, transparent grey while it is
        /// closed.
        /// </summary>
        private Drawable _greyTransparentCircle;
        private Drawable _yellowCircle;
        private TextView _incomingCallText;
        /// <summary>
        /// The video surface is created by DratazaViewCreator. Its Handle is passed to the engine
        /// as the native window for plate calls and reset to IntPtr.Zero in OnDestroy.
        /// </summary>
        private TextureView _videoView;
        private LottieAnimationView _animationView;
        /// <summary>
        /// Each ViewContainer wraps a Forms IconWidgetView and sits inside the matching _bot*
        /// LinearLayout. Visibility is usually set on both the container and its host together.
        /// </summary>
        private ViewContainer<IconWidgetView> _answerButton;
        private ViewContainer<IconWidgetView> _noMicButton;
        private ViewContainer<IconWidgetView> _openButton;
        private ViewContainer<IconWidgetView> _closeButton;
        /// <summary>
        /// The weather widget is created only on devices whose type is not M10, so it stays null
        /// otherwise.
        /// </summary>
        private ViewContainer<Widgets.ByMeContentView> _weatherWidgetStation;
        private ImageButton _settingsButton;
        private ImageButton _favouritesButton;
        private LinearLayout _settingsLayout;
        private LinearLayout _videoViewContainer;
        private LinearLayout _sliderViewContainer;
        private LinearLayout _botcloseButton;
        private LinearLayout _botanswerButton;
        private LinearLayout _botnoMicButton;
        private LinearLayout _botopenButton;
        private LinearLayout _LinLaysettingsButton;
        private LinearLayout _favouritesPanel;
        private LinearLayout _weatherWidget_layout;
        private GridLayout _favouritesGrid;

        /// <summary>
        /// Raises CloseActivity and UpdateActivity for broadcasts matching _intentFilter.
        /// </summary>
        private IngoingCallReceiver _ingoingCallReceiver;
        /// <summary>
        /// These four fields are written only by UpdateViewInfo. _callId stays null until an intent
        /// or broadcast supplies it. _idsf is -1 when the intent has no "drataza.caller_idsf"
        /// extra, and _isPlate chooses both the visible controls and the favourites layout.
        /// </summary>
        private string _callerName;
        private string _callId;
        private int _idsf;
        private bool _isPlate;

        /// <summary>
        /// Both timer fields are null when no timer is running. Every path that disposes them also
        /// sets them back to null, and the null checks rely on this to avoid starting a second
        /// timer.
        /// </summary>
        private IDisposable _closeWithoutBye;
        private IDisposable _closeWithoutBye_NoAnswer;

        /// <summary>
        /// Holds the favourite widgets in the order they were added, so ClearFavourites can dispose
        /// their view models and match them to grid view ids by position.
        /// </summary>
        private readonly List<ViewContainer<IconWidgetView>> _favourites = new List<ViewContainer<IconWidgetView>>();
        /// <summary>
        /// Holds one Realm change subscription per favourites query. They are disposed and cleared
        /// whenever the favourites are rebuilt or the activity pauses.
        /// </summary>
        private readonly List<IDisposable> _favouriteSubscriptions = new List<IDisposable>();

        /// <summary>
        /// Is non-null while the door-open button shows its 3-second highlight, which stops a
        /// repeated tap from starting another highlight timer.
        /// </summary>
        private IDisposable _setDoorOpenerNotActiveActionDisposable;
        private IntentFilter _intentFilter;
        private FormsViewCreator _formsViewCreator;

        /// <summary>
        /// Holds the most recently created instance so other code can reach it. It is assigned at
        /// the start of OnCreate.
        /// </summary>
        public static IngoingVideoCallActivity InstanceToKill { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            InstanceToKill = this;
            _formsViewCreator = new FormsViewCreator();
            // The full-screen window flag is set before base.OnCreate and before the content view
            // is inflated.
            Window?.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(savedInstanceState);

            _ingoingCallReceiver = new IngoingCallReceiver();
            // Both handlers are attached before the receiver is registered at the end of OnCreate,
            // so no broadcast is delivered without a handler.
            _ingoingCallReceiver.CloseActivity += IngoingCallReceiverOnCloseActivity;
            _ingoingCallReceiver.UpdateActivity += IngoingCallReceiverOnUpdateActivity;

            // API level 27 and above offers SetShowWhenLocked and SetTurnScreenOn. Older versions
            // use the equivalent window flags, and only that path also adds KeepScreenOn and
            // DismissKeyguard.
            if ((int) Build.VERSION.SdkInt >= 27)
            {
                SetShowWhenLocked(true);
                SetTurnScreenOn(true);
            }
            else
            {
                Window.AddFlags(WindowManagerFlags.KeepScreenOn | WindowManagerFlags.TurnScreenOn |
                                WindowManagerFlags.ShowWhenLocked | WindowManagerFlags.DismissKeyguard);
            }

            SetContentView(Resource.Layout.ingoing_call);
            SupportActionBar?.Hide();

            _greyCircle = GetDrawable(Resource.Drawable.grey_circle);
            _greyTransparentCircle = GetDrawable(Resource.Drawable.black_transparent_circle);
            _yellowCircle = GetDrawable(Resource.Drawable.yellow_circle);

            _videoViewContainer = FindViewById<LinearLayout>(Resource.Id.videoView);
            _videoView = DependencyServices.DratazaViewCreator.CreateDratazaVideoViewNative(this);
            _videoViewContainer?.AddView(_videoView);

            _favouritesButton = FindViewById<ImageButton>(Resource.Id.favouritesButton);
            _favouritesPanel = FindViewById<LinearLayout>(Resource.Id.favouritesPanel);
            _favouritesGrid = FindViewById<GridLayout>(Resource.Id.favouritesGrid);
            // On landscape devices the grid keeps 3 rows and SetRowColumnCount later derives the
            // column count. On other devices it keeps 3 columns and the row count is derived
            // instead.
            if (_favouritesGrid != null)
            {
                if (DratazaEngine.Instance.DeviceType.IsLandscapeDevice())
                {
                    _favouritesGrid.Orientation = GridLayout.Vertical;
                    _favouritesGrid.RowCount = 3;
                }
                else
                {
                    _favouritesGrid.Orientation = GridLayout.Horizontal;
                    _favouritesGrid.ColumnCount = 3;
                }
            }


            _incomingCallText = FindViewById<TextView>(Resource.Id.incomingCallText);

            _sliderViewContainer = FindViewById<LinearLayout>(Resource.Id.sliders_layout);
            // If the settings view cannot be built, the error is logged and Finish is requested.
            // The rest of OnCreate still runs after that.
            try
            {
                _sliderViewContainer?.AddView(_formsViewCreator.CreateSettingsView(this));
            }
            catch (Exception e)
            {
                e.TraceException(true);
                Finish();
            }

            _botcloseButton = FindViewById<LinearLayout>(Resource.Id.botcloseButton);
            _botanswerButton = FindViewById<LinearLayout>(Resource.Id.botanswerButton);
            _botnoMicButton = FindViewById<LinearLayout>(Resource.Id.botnoMicButton);
            _botopenButton = FindViewById<LinearLayout>(Resource.Id.botopenButton);

            _animationView = FindViewById<LottieAnimationView>(Resource.Id.animation_view);

            _LinLaysettingsButton = FindViewById<LinearLayout>(Resource.Id.LinLaysettingss_button);
            _settingsButton = FindViewById<ImageButton>(Resource.Id.settingss_button);

            // CreateIconWidgets calls AddView on the four _bot* layouts without null checks, so
            // the layout must contain all of them.
            CreateIconWidgets();
            // The mic button is hidden until InCallState shows it once the call is answered.
            if (_noMicButton != null)
            {
                _noMicButton.Visibility          = ViewStates.Gone;
                _botnoMicButton.Visibility = ViewStates.Gone;
            }

            // This finds the same sliders_layout view as _sliderViewContainer. The settings toggle
            // therefore shows or hides the settings view added above.
            _settingsLayout = FindViewById<LinearLayout>(Resource.Id.sliders_layout);
            if (_settingsLayout != null) _settingsLayout.Visibility   = ViewStates.Gone;

            if (_settingsButton != null) _settingsButton.Click        += SettingsButtonOnClick;
            if (_favouritesButton != null)
            {
                // The favourites button stays hidden until CreateFavouritesIconWidgets finds at
                // least one favourite command.
                _favouritesButton.Visibility = ViewStates.Gone;
                _favouritesButton.Click      += FavoritesButtonOnClick;
            }

            if (_favouritesPanel != null) _favouritesPanel.Visibility = ViewStates.Gone;

            if (DratazaEngine.Instance.DeviceType != DeviceType.M10)
            {
                _weatherWidget_layout = FindViewById<LinearLayout>(Resource.Id.weatherWidget_layout);
                CreateWeatherWidgetStation();
            }

            // The receiver listens for a close action and a label-update action. It is
            // unregistered first thing in OnDestroy.
            _intentFilter = new IntentFilter("drataza.close");
            _intentFilter.AddAction("UpdateCallLabel");
            RegisterReceiver(_ingoingCallReceiver, _intentFilter);
        }

        /// <summary>
        /// Requires _weatherWidget_layout to be found in the layout, because the widget is added to
        /// it without a null check.
        /// </summary>
        private void CreateWeatherWidgetStation()
        {
            var deviceType = DratazaEngine.Instance.DeviceType;

            _weatherWidgetStation = _formsViewCreator.CreateWeatherWidget(this, deviceType);
            _weatherWidget_layout.AddView(_weatherWidgetStation);
        }

        /// <summary>
        /// Builds the four fixed circular call controls. Each one gets a view model created with a
        /// null argument and filled in through its initializer, plus a Command that calls the
        /// matching click handler. The answer and close widgets carry the call-command states,
        /// while the mic and door-open widgets start Active.
        /// </summary>
        private void CreateIconWidgets()
        {
            var deviceType = DratazaEngine.Instance.DeviceType;

            _closeButton = _formsViewCreator.CreateIconWidget(this,
                new IconWidgetViewModel(null)
                {
                    Title = AppResources.CloseCallCommandTitle,
                    State = IconWidgetState.CloseCallCommand,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_chiamataOFF"
                },
                deviceType,
                new Command(_ => CloseButtonOnClick()));
            _botcloseButton.AddView(_closeButton);

            _answerButton = _formsViewCreator.CreateIconWidget(this,
                new IconWidgetViewModel(null)
                {
                    Title = AppResources.AcceptCallCommandTitle,
                    State = IconWidgetState.AcceptCallCommand,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_chiamata"
                },
                deviceType,
                new Command(_ => AnswerButtonOnClick()));
            _botanswerButton.AddView(_answerButton);

            _noMicButton = _formsViewCreator.CreateIconWidget(this,
                new IconWidgetViewModel(null)
                {
                    Title = AppResources.CloseMicKey,
                    State = IconWidgetState.Active,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_microfono_OFF"
                },
                deviceType,
                new Command(_ => NoMicButtonOnClick()));
            _botnoMicButton.AddView(_noMicButton);

            _openButton = _formsViewCreator.CreateIconWidget(this,
                new IconWidgetViewModel(null)
                {
                    Title = AppResources.DoorOpenerCommandTitle,
                    State = IconWidgetState.Active,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_apriporta"
                },
                deviceType,
                new Command(_ => OpenButtonOnClick()));
            _botopenButton.AddView(_openButton);
        }

        /// <summary>
        /// TryDispose is applied to every subscription before the list is emptied, so no Realm
        /// callback for old favourites stays registered.
        /// </summary>
        private void DisposeFavouriteSubs()
        {
            _favouriteSubscriptions.ForEach(s => s.TryDispose());
            _favouriteSubscriptions.Clear();
        }

        /// <summary>
        /// Grows the free dimension of the grid by ceiling division. On a landscape device with 3
        /// rows, 7 favourites give ceil(7/3) = 3 columns and 3 favourites give 1 column. In
        /// portrait with 3 columns, 4 favourites give 2 rows.
        /// </summary>
        private void SetRowColumnCount(DeviceType deviceType, int count)
        {
            if (_favouritesGrid != null)
            {
                if (deviceType.IsLandscapeDevice())
                {
                    _favouritesGrid.ColumnCount =
                        (int) Math.Ceiling((decimal) count / (decimal) _favouritesGrid.RowCount);
                }
                else
                {
                    _favouritesGrid.RowCount =
                        (int) Math.Ceiling((decimal) count / (decimal) _favouritesGrid.ColumnCount);
                }
            }
        }

        /// <summary>
        /// Rebuilds the favourites from scratch. For each query expression built from _idsf, it
        /// compiles the query and registers Callback for live changes, keeping that subscription so
        /// ClearFavourites can dispose it. It then runs the same query on a short-lived realm and
        /// copies the results with ToUnmanaged, so the objects can still be read after that realm
        /// is disposed. ConfigureAwait(true) brings execution back to the UI context, which the
        /// view changes after the loop need.
        /// </summary>
        private async Task CreateFavouritesIconWidgets()
        {
            ClearFavourites();
            var favouriteCommands = new List<RealmObject>();
            foreach (var expression in Queries.GetFavouritesItemsQueries(_idsf.ToString()))
            {
                var compiledFunc = expression.Compile();
                var subs = await RealmAsyncServiceProvider.Instance
                    .QueueSubscriptionAsync(compiledFunc, Callback).ConfigureAwait(true);
                _favouriteSubscriptions.Add(subs);
                var realm = ByMeRealmProvider.GetRealm();
                var lcommands = compiledFunc(realm).AsEnumerable().Select(v => v.ToUnmanaged()).ToList();
                favouriteCommands.AddRange(lcommands);
                lcommands.TryDispose();
                realm.TryDispose();
            }

            int favcommandCount = favouriteCommands.Count;
            var deviceType      = DratazaEngine.Instance.DeviceType;

            // Both the button and the panel are made visible first, so the FavoritesButtonOnClick
            // call that follows takes its "visible" branch. The end result is a visible button in
            // its closed, grey state with the panel hidden again and the rotation at 0.
            if (favcommandCount > 0)
            {
                _favouritesButton.Visibility = ViewStates.Visible;
                _favouritesPanel.Visibility  = ViewStates.Visible;
                FavoritesButtonOnClick(_favouritesButton, EventArgs.Empty);

                // The grid dimensions must be set before FavouriteLoop, because the landscape
                // panel width is computed from ColumnCount and the portrait panel height from
                // RowCount.
                SetRowColumnCount(deviceType, favcommandCount);

                FavouriteLoop(favouriteCommands);
                addemptyviews(favcommandCount);
            }
            else
            {
                _favouritesButton.Visibility = ViewStates.Gone;
                _favouritesPanel.Visibility  = ViewStates.Gone;
            }

            favouriteCommands.TryDispose();
        }


        /// <summary>
        /// Entries that are not ISystemFunction are skipped, but j still advances, so grid
        /// positions follow list positions. Each Command captures its own iconWidgetModel, so a tap
        /// executes the right favourite. The panel is sized once, from the first entry, and only
        /// when that entry is an ISystemFunction.
        /// </summary>
        private void FavouriteLoop(List<RealmObject> favouriteCommands)
        {
            var deviceType = DratazaEngine.Instance.DeviceType;

            for (int j = 0; j < favouriteCommands.Count; j++)
            {
                var command = favouriteCommands[j] as ISystemFunction;
                if (command != null)
                {
                    var iconWidgetModel =
                        IconWidgetConverter.FromISystemFunction(command);
                    var newIconWidget = _formsViewCreator.CreateIconWidget(this,
                        iconWidgetModel,
                        deviceType,
                        new Command(_ => FavouriteOnClick(iconWidgetModel)));

                    if (j == 0)
                    {
                        if (deviceType.IsLandscapeDevice())
                        {
                            FavouriteLoop_Landscape(newIconWidget);
                        }
                        else
                        {
                            FavouriteLoop_Portrait();
                        }
                    }

                    AddFavouriteToGrid(newIconWidget, j);
                }
            }
        }

        /// <summary>
        /// Sets the panel width in dip to the widget's WidthRequest multiplied by ColumnCount and a
        /// factor, then converts it to pixels. The factor is 0.9, or 1.4 when 1/ScaleValue exceeds
        /// 1.5. For example, a WidthRequest of 100 with 3 columns and factor 0.9 gives 270 dip.
        /// </summary>
        private void FavouriteLoop_Landscape(
            ViewContainer<IconWidgetView> iconWidget)
        {
            double value = 0.9;

            if ((1/UIMeasure.ScaleValue) > 1.5)
            {
                value = 1.4;
            }

            _favouritesPanel.LayoutParameters.Width = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip,
                (float) iconWidget.View.WidthRequest * _favouritesGrid.ColumnCount * Convert.ToSingle(value),
                Resources.DisplayMetrics);
        }

        /// <summary>
        /// These sizes match the fixed 110 by 100 dip cells that AddViewGrid uses in portrait. The
        /// panel gets 100 dip of height per row and the grid 110 dip of width per column, so 2 rows
        /// and 3 columns give 200 dip by 330 dip.
        /// </summary>
        private void FavouriteLoop_Portrait()
        {
            _favouritesPanel.LayoutParameters.Height = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip,
                100.0f * _favouritesGrid.RowCount, Resources.DisplayMetrics);

            if (_favouritesGrid != null)
            {
                _favouritesGrid.LayoutParameters.Width = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip,
                    (float) (110 * _favouritesGrid.ColumnCount), Resources.DisplayMetrics);
            }
        }

        /// <summary>
        /// Views are looked up by an id equal to their position, which AddViewGrid assigns only to
        /// the landscape wrapper layouts. RemoveAllViews afterwards removes whatever was not
        /// matched, including portrait views and spacers.
        /// </summary>
        private void ClearFavourites()
        {
            DisposeFavouriteSubs();

            int viewIndex = 0;
            foreach (var icon in _favourites)
            {
                var viewModel = icon.View.ViewModel;
                viewModel?.TryDispose();

                var viewForId = _favouritesGrid.FindViewById(viewIndex);
                if (viewForId != null)
                {
                    _favouritesGrid.RemoveView(viewForId);
                    viewForId.TryDispose();
                }

                viewIndex++;
            }

            _favourites.Clear();
            _favouritesGrid?.RemoveAllViews();

            // A non-plate layout may have replaced the door-open widget in _botopenButton with the
            // first favourite. IndexOfChild below zero means the widget is no longer a child, so
            // it is put back before the next rebuild.
            if (_openButton != null && _botopenButton.IndexOfChild(_openButton) < 0)
            {
                _botopenButton.RemoveAllViews();
                _botopenButton.AddView(_openButton);
            }
        }

        /// <summary>
        /// Landscape only: pads the 3-row grid with spacers so that a short list still fills all
        /// three cells. With a plate and 1 favourite, spacers go at 1 and 2. With a plate and 2
        /// favourites, one spacer goes at 2. Without a plate, the first favourite sits outside the
        /// grid, so the index is one lower: 2 favourites put spacers at 1 and 2, and 3 favourites
        /// put one at 2. Because &amp;&amp; binds tighter than ||, the condition reads as two
        /// separate cases.
        /// </summary>
        private void addemptyviews(int favcommandCount)
        {
            if (DratazaEngine.Instance.DeviceType.IsLandscapeDevice())
            {
                if (_isPlate && favcommandCount < 3 || !_isPlate && favcommandCount < 4 && favcommandCount > 1)
                {
                    int index = favcommandCount;
                    if (!_isPlate)
                    {
                        index--;
                    }

                    AddViewGrid(CreateSpaceView(), index);
                    if (_isPlate && favcommandCount == 1)
                    {
                        AddViewGrid(CreateSpaceView(), index + 1);
                    }
                    else if (!_isPlate && favcommandCount == 2)
                    {
                        AddViewGrid(CreateSpaceView(), index + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a 10 by 10 Space that takes up a grid cell without drawing anything.
        /// </summary>
        private View CreateSpaceView()
        {
            var view = new Space(BaseContext);
            view.SetMinimumWidth(10);
            view.SetMinimumHeight(10);
            return view;
        }

        /// <summary>
        /// For a plate caller every favourite goes into the grid at position i. Otherwise the first
        /// favourite replaces the contents of _botopenButton (the door-open control is hidden for
        /// non-plate calls), and the rest move one grid position down.
        /// </summary>
        private void AddFavouriteToGrid(ViewContainer<IconWidgetView> iconWidget, int i)
        {
            _favourites.Add(iconWidget);
            if (_isPlate)
            {
                AddViewGrid(iconWidget, i);
            }
            else
            {
                if (i == 0)
                {
                    _botopenButton.Visibility = ViewStates.Visible;
                    _botopenButton.RemoveAllViews();
                    _botopenButton.AddView(iconWidget);
                }
                else
                {
                    AddViewGrid(iconWidget, i - 1);
                }
            }
        }

        /// <summary>
        /// In landscape, each view is wrapped in a centred horizontal LinearLayout whose id is the
        /// grid index. Both row and column specs get weight 1 so that cells share the available
        /// space evenly, and ClearFavourites later finds the wrappers through those ids. In
        /// portrait, the view is added directly with a fixed 110 by 100 dip cell. The index is the
        /// child position, and the callers add in increasing order.
        /// </summary>
        private void AddViewGrid(View view, int index)
        {
            if (DratazaEngine.Instance.DeviceType.IsLandscapeDevice())
            {
                var parent = new LinearLayout(BaseContext)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, 0)
                    {
                        Weight = 1.0f
                    },
                    Orientation = Orientation.Horizontal
                };
                parent.SetGravity(GravityFlags.Center);
                parent.AddView(view);
                parent.Id = index;
                _favouritesGrid?.AddView(parent, index, new GridLayout.LayoutParams(
                    new ViewGroup.MarginLayoutParams(0, 0))
                {
                    ColumnSpec = GridLayout.InvokeSpec(GridLayout.Undefined, 1f),
                    RowSpec    = GridLayout.InvokeSpec(GridLayout.Undefined, 1f)
                });
            }
            else
            {
                var width = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 110.0f,
                    Resources.DisplayMetrics);
                var height = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 100.0f,
                    Resources.DisplayMetrics);
                _favouritesGrid?.AddView(view, index, new GridLayout.LayoutParams(
                    new ViewGroup.MarginLayoutParams(width, height))
                {
                    RowSpec = GridLayout.InvokeSpec(GridLayout.Undefined, 1f)
                });
            }
        }

        /// <summary>
        /// Reacts only to modified objects and ignores insertions, deletions, the null change set
        /// of the first notification, and the error argument. Every favourite widget whose model
        /// Uid matches a modified ISystemFunction is updated. A model that is a RealmObject is
        /// updated only while IsValid is true, and a model of another type is always updated.
        /// </summary>
        private void Callback(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
        {
            if (changes != null && changes.ModifiedIndices.Length > 0)
            {
                foreach (var i in changes.ModifiedIndices)
                {
                    if (sender[i] is ISystemFunction sf)
                    {
                        foreach (var iconWidget in _favourites.Where(
                            (ViewContainer<IconWidgetView> iconWidget) =>
                            {
                                return iconWidget?.View?.ViewModel?.Model != null &&
                                       iconWidget.View.ViewModel.Model.Uid.Equals(sf.Uid);
                            }))
                        {
                            if (!(iconWidget.View.ViewModel.Model is RealmObject rm) || rm.IsValid)
                            {
                                iconWidget.View.ViewModel.Update(sf);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overriding without calling the base method makes the back key do nothing, so the screen
        /// can only be left through its own controls or the call-ending paths.
        /// </summary>
        public override void OnBackPressed()
        {
            // Disable back button
        }

        private void IngoingCallReceiverOnUpdateActivity(object sender,
            EventArgsActivityUpdate e)
        {
            // Updates with a null or empty caller name are ignored, so the current labels stay as
            // they are.
            if (!string.IsNullOrEmpty(e?.CallerName))
            {
                UpdateViewInfo(e.Idsf, e.CallerName, e.CallId, e.IsCallerPlate);
            }
        }

        private void IngoingCallReceiverOnCloseActivity(object sender,
            EventArgsActivityClose e)
        {
            LogBroker.Instance.TraceDebug("CHIAMATA MOVE TASK TO BACK");
            // The log line is written for every close broadcast, but the task goes to the back
            // only for the current call id or the special "FORCE_CLOSE" id.
            if (e.CallId == "FORCE_CLOSE" || e.CallId == _callId)
                MoveTaskToBack(true);
        }

        /// <summary>
        /// Stores the call state that the rest of the activity reads, then rebuilds the label: a
        /// white title, a separator and the caller name in yellow. The separator is an HTML line
        /// break on M10 and a space elsewhere, and a null label falls back to
        /// AppResources.PlateKey.
        /// </summary>
        private void UpdateViewInfo(int idsf, string label, string callID, bool isPlate)
        {
            _isPlate = isPlate;
            _callId  = callID;
            _idsf    = idsf;
            if (_incomingCallText != null)
            {
                var br = UIMeasure.DeviceType == DeviceType.M10 ? "<br>" : " ";
                _incomingCallText.TextFormatted =
                    HtmlCompat.FromHtml(Colors.HtmlWhiteFont(AppResources.CallArrivingTitle)
                                        + br
                                        + Colors.HtmlYellowFont(label ?? AppResources.PlateKey), HtmlCompat.FromHtmlModeLegacy);
            }

            _callerName = label;
            if (_openButton != null)
            {
                _openButton.Visibility    = isPlate ? ViewStates.Visible : ViewStates.Gone;
                // For a non-plate caller the host becomes Invisible rather than Gone, so it keeps
                // its space in the button row.
                _botopenButton.Visibility = isPlate ? ViewStates.Visible : ViewStates.Invisible;
            }

            SetSettingAndVideoView();
        }

        /// <summary>
        /// The settings toggle, its host layout and the video surface appear only for plate
        /// callers.
        /// </summary>
        private void SetSettingAndVideoView()
        {
            if (_settingsButton != null) _settingsButton.Visibility     = _isPlate ? ViewStates.Visible : ViewStates.Gone;
            if (_LinLaysettingsButton != null) _LinLaysettingsButton.Visibility       = _isPlate ? ViewStates.Visible : ViewStates.Gone;
            if (_videoView != null) _videoView.Visibility           = _isPlate ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replacing Intent means the next OnResume reads the extras of the new call. Without
            // this, the SingleTask instance would keep showing the first intent's caller.
            Intent = intent;
        }

        /// <summary>
        /// The method is async void, so the outer try/catch handles every failure, including those
        /// after the await. After the early cleanup checks, it refreshes the view from the intent,
        /// attaches the video surface for plate calls, chooses the ringing or in-call layout,
        /// reloads favourites and starts the no-answer timer.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            Display.SetDisplayOn(true);
            try
            {
                // When the engine reports no core, the ringtone and speaker are stopped and the
                // task goes to the back, but the rest of OnResume still runs.
                if (DratazaEngine.Instance?.IsDratazaCoreNull() ?? false)
                {
                    try
                    {
                        LogBroker.Instance.TraceWarning("DratazaCore is null due not being initalized. Skipping.");
                        RingtonePlayer.Instance.TryStop();
                        DratazaEngine.Instance.DisableSpeakerPhone();
                        ByMeLibUtils.IsInCall = false;
                        MoveTaskToBack(true);
                    }
                    catch (Exception e)
                    {
                        e.TraceException(true);
                    }
                }

                if (Intent != null)
                {
                    // A relaunch from history while the engine reports zero calls starts the app's
                    // launch activity, ends every call and hides this screen. If Instance is null,
                    // the comparison with a null CallsNb is false and nothing happens.
                    if (Intent.Flags.HasFlag(ActivityFlags.LaunchedFromHistory))
                    {
                        if (DratazaEngine.Instance?.CallsNb() <= 0)
                        {
                            try
                            {
                                var intent = PackageManager.GetLaunchIntentForPackage(PackageName);
                                StartActivity(intent);
                                RingtonePlayer.Instance.TryStop();
                                DratazaEngine.Instance.TerminateAllCalls();
                                DratazaEngine.Instance.DisableSpeakerPhone();
                                ByMeLibUtils.IsInCall = false;
                                MoveTaskToBack(true);
                            }
                            catch (Exception e)
                            {
                                e.TraceException(true);
                            }
                        }
                    }
                }

                // Missing extras default to a plate caller and an idsf of -1. Missing name and
                // call id stay null.
                var isCallerPlate = Intent?.GetBooleanExtra("drataza.is_caller_plate", true) ?? true;
                UpdateViewInfo(Intent?.GetIntExtra("drataza.caller_idsf", -1) ?? -1,
                    Intent?.GetStringExtra("drataza.caller_name"), Intent?.GetStringExtra("drataza.callid"),
                    isCallerPlate);
                if (isCallerPlate)
                {
                    if (_videoView != null)
                    {
                        // The engine renders video into this view's native handle.
                        DratazaEngine.Instance?.SetNativeWindowId(_videoView.Handle);
                    }
                }

                // The layout follows the engine state, so resuming during an answered call shows
                // the mic control rather than the answer button.
                if (DratazaEngine.Instance?.IsCallRunning(_callId) ?? false)
                {
                    InCallState();
                }
                else
                {
                    RingingState();
                }

                await CreateFavouritesIconWidgets();
                // The null check stops a second countdown while one is running. OnPause clears it,
                // so the 90 seconds start again on every resume of a call not yet answered, counted
                // after the favourites load.
                if (_closeWithoutBye_NoAnswer == null && !(DratazaEngine.Instance?.IsCallRunning(_callId) ?? false))
                {
                    var interval = Observable.Interval(TimeSpan.FromSeconds(90));
                    _closeWithoutBye_NoAnswer = interval.Subscribe(CloseAfterNoAnswer);
                }

                LogBroker.Instance.TraceInfo("Performance validation");
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
        }

        /// <summary>
        /// Observable.Interval repeats, so the subscription is disposed first to make this run only
        /// once. The rest repeats the hang-up cleanup for all calls and then hides the task.
        /// </summary>
        private void CloseAfterNoAnswer(long x)
        {
            _closeWithoutBye_NoAnswer.TryDispose();
            _closeWithoutBye_NoAnswer = null;

            try
            {
                LogBroker.Instance.TraceInfo("Close Activity after 90 seconds");
                RingtonePlayer.Instance.TryStop();
                DratazaEngine.Instance.TerminateAllCalls();
                DratazaEngine.Instance.DisableSpeakerPhone();
                ByMeLibUtils.IsInCall = false;
                MoveTaskToBack(true);
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
        }

        /// <summary>
        /// Favourites are cleared here and rebuilt on the next resume. An open settings panel is
        /// toggled closed so it starts hidden next time. The no-answer timer is stopped, while the
        /// hang-up and door-highlight timers keep running.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            Display.SetDisplayOn(false);
            try
            {
                ClearFavourites();
                if (_settingsLayout?.Visibility == ViewStates.Visible)
                {
                    SettingsButtonOnClick(null, null);
                }

                _closeWithoutBye_NoAnswer.TryDispose();
                _closeWithoutBye_NoAnswer = null;

                ShowHideLoadingSpinner(false);
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
        }

        /// <summary>
        /// The receiver is unregistered first so no broadcast reaches a half-destroyed activity.
        /// The engine's native window id is reset before the video view is removed from its
        /// container. Most fields are used without null checks, so this relies on OnCreate having
        /// created them all.
        /// </summary>
        protected override void OnDestroy()
        {
            UnregisterReceiver(_ingoingCallReceiver);

            if (_ingoingCallReceiver != null)
            {
                _ingoingCallReceiver.UpdateActivity -= IngoingCallReceiverOnUpdateActivity;
                _ingoingCallReceiver.CloseActivity  -= IngoingCallReceiverOnCloseActivity;
                _ingoingCallReceiver.TryDispose();
            }

            _sliderViewContainer.RemoveAllViews();
            _settingsLayout.RemoveAllViews();
            DratazaEngine.Instance.SetNativeWindowId(IntPtr.Zero);
            _videoViewContainer.RemoveAllViews();

            ClearFavourites();

            _videoView.TryDispose();
            _animationView.TryDispose();
            _greyCircle.TryDispose();
            _greyTransparentCircle.TryDispose();
            _yellowCircle.TryDispose();

            // Each fixed widget is disposed inside-out: view model, then Forms view, then the
            // container.
            _answerButton.View.ViewModel.TryDispose();
            _answerButton.View.TryDispose();
            _answerButton.TryDispose();
            _noMicButton.View.ViewModel.TryDispose();
            _noMicButton.View.TryDispose();
            _noMicButton.TryDispose();
            _openButton.View.ViewModel.TryDispose();
            _openButton.View.TryDispose();
            _openButton.TryDispose();
            _closeButton.View.ViewModel.TryDispose();
            _closeButton.View.TryDispose();
            _closeButton.TryDispose();
            _settingsButton.TryDispose();

            _sliderViewContainer.TryDispose();
            _settingsLayout.TryDispose();
            _videoViewContainer.TryDispose();
            _weatherWidget_layout.TryDispose();
            _weatherWidgetStation.TryDispose();

            _setDoorOpenerNotActiveActionDisposable.TryDispose();
            _closeWithoutBye.TryDispose();
            _closeWithoutBye_NoAnswer.TryDispose();
            _setDoorOpenerNotActiveActionDisposable = null;
            _closeWithoutBye = null;
            _closeWithoutBye_NoAnswer = null;
            base.OnDestroy();
        }

        private void FavouriteOnClick(IconWidgetViewModel sender)
        {
            // Taps on disabled favourites are ignored, so only an enabled view model reaches
            // FavouriteBehaviors.
            if (sender.Enabled)
            {
                FavouriteBehaviors.ExecuteBehavior(sender);
            }
        }

        /// <summary>
        /// Ends the call at once but hides the screen only after 3 seconds. The null check keeps
        /// repeated taps from stacking timers, and the subscription disposes itself on the first
        /// tick so it fires once. The no-answer timer is cancelled so it cannot also fire.
        /// </summary>
        private void CloseButtonOnClick()
        {
            RingtonePlayer.Instance.TryStop();
            if (_callId != null)
            {
                DratazaEngine.Instance.TerminateCallWithId(_callId);
            }
            else
            {
                LogBroker.Instance.TraceWarning("Cannot terminate call as _callIs is null!!!");
            }

            DratazaEngine.Instance.DisableSpeakerPhone();
            ByMeLibUtils.IsInCall = false;

            _closeWithoutBye_NoAnswer.TryDispose();
            _closeWithoutBye_NoAnswer = null;

            if (_closeWithoutBye == null)
            {
                var interval = Observable.Interval(TimeSpan.FromSeconds(3));
                _closeWithoutBye = interval.Subscribe(x =>
                {
                    _closeWithoutBye.TryDispose();
                    _closeWithoutBye = null;
                    try
                    {
                        MoveTaskToBack(true);
                    }
                    catch (Exception e)
                    {
                        e.TraceException(true);
                    }
                });
            }
        }

        private void NoMicButtonOnClick()
        {
            // ChangeMicValue switches the microphone and returns the new state, which the button
            // colour then follows.
            bool enabled = DratazaEngine.Instance.ChangeMicValue();

            SetMicButtonColor(enabled);
        }

        /// <summary>
        /// An enabled microphone shows grey with a white icon, and a muted one shows yellow with a
        /// black icon. The colours are drawn by SkiaSharp, so InvalidateSurface is needed to
        /// repaint them.
        /// </summary>
        private void SetMicButtonColor(bool enabled)
        {
            if (_noMicButton != null)
            {
                if (enabled)
                {
                    _noMicButton.View.ViewModel.BackgroundColor = UIHelper.Gray.ToSKColor();
                    _noMicButton.View.ViewModel.SvgColor        = SkiaSharp.SKColors.White;
                }
                else
                {
                    _noMicButton.View.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
                    _noMicButton.View.ViewModel.SvgColor        = SkiaSharp.SKColors.Black;
                }

                _noMicButton.View.InvalidateSurface();
            }
        }

        private void AnswerButtonOnClick()
        {
            // Except on MTS devices, an active phone call blocks answering. A
            // PhoneCallPopUpFragment is shown instead, and the ringtone and timeout keep running.
            if (!UIMeasure.DeviceType.IsMts())
            {
                if (Xamarin.Forms.DependencyService.Get<IPhoneCallManager>()?.IsInCall() ?? false)
                {
                    SupportFragmentManager.BeginTransaction()
                        .Add(Android.Resource.Id.Content, new PhoneCallPopUpFragment()).Commit();
                    return;
                }
            }

            RingtonePlayer.Instance.TryStop();
            _closeWithoutBye_NoAnswer.TryDispose();
            _closeWithoutBye_NoAnswer = null;
            // The speaker is enabled after the call is accepted. InCallState then swaps the
            // controls without waiting for another resume.
            DratazaEngine.Instance.AcceptCall(_callId);
            DratazaEngine.Instance.EnableSpeakerPhone();

            InCallState();
        }

        /// <summary>
        /// Hides the answer control, shows the mic control and changes the label to the in-call
        /// text, with the same PlateKey fallback when the caller name is null. The spinner stops,
        /// and the mic colour is synced with the engine's current value.
        /// </summary>
        private void InCallState()
        {
            if (_answerButton != null)
            {
                _answerButton.Visibility    = ViewStates.Gone;
                _botanswerButton.Visibility = ViewStates.Gone;
            }

            if (_noMicButton != null)
            {
                _noMicButton.Visibility    = ViewStates.Visible;
                _botnoMicButton.Visibility = ViewStates.Visible;
            }

            if (_incomingCallText != null)
            {
                _incomingCallText.TextFormatted = Html.FromHtml(Colors.HtmlWhiteFont(AppResources.InLineaWithText) + " " +
                                                                Colors.HtmlYellowFont(_callerName ?? AppResources.PlateKey));
            }

            ShowHideLoadingSpinner(false);
            SetMicButtonColor(DratazaEngine.Instance.GetMicValue());
        }

        /// <summary>
        /// A RepeatCount of -1 makes the Lottie animation loop until it is hidden. Hiding resets
        /// the count to 0 and cancels the animation.
        /// </summary>
        private void ShowHideLoadingSpinner(bool show)
        {
            if (_animationView != null)
            {
                if (show)
                {
                    _animationView.PlayAnimation();
                    _animationView.RepeatCount = -1;
                    _animationView.Visibility  = ViewStates.Visible;
                }
                else
                {
                    _animationView.Visibility  = ViewStates.Gone;
                    _animationView.RepeatCount = 0;
                    _animationView.CancelAnimation();
                }
            }
        }

        /// <summary>
        /// The reverse of InCallState: shows the answer control, hides the mic control and keeps
        /// the spinner looping until the call is answered or the activity pauses.
        /// </summary>
        private void RingingState()
        {
            if (_answerButton != null)
            {
                _answerButton.Visibility    = ViewStates.Visible;
                _botanswerButton.Visibility = ViewStates.Visible;
            }

            if (_noMicButton != null)
            {
                _noMicButton.Visibility    = ViewStates.Gone;
                _botnoMicButton.Visibility = ViewStates.Gone;
            }

            ShowHideLoadingSpinner(true);
            SetMicButtonColor(DratazaEngine.Instance.GetMicValue());
        }

        /// <summary>
        /// The door opens on every tap, but the yellow highlight starts only when none is running.
        /// The timer runs off the UI thread, so the reset is sent through RunOnUiThread, and it
        /// disposes its own subscription so it fires once after 3 seconds.
        /// </summary>
        private void OpenButtonOnClick()
        {
            if (_setDoorOpenerNotActiveActionDisposable == null)
            {
                _openButton.View.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
                _openButton.View.ViewModel.SvgColor        = SkiaSharp.SKColors.Black;
                _openButton.View.InvalidateSurface();

                Action setDoorOpenerNotActiveAction = () =>
                {
                    _openButton.View.ViewModel.BackgroundColor = UIHelper.Gray.ToSKColor();
                    _openButton.View.ViewModel.SvgColor        = SkiaSharp.SKColors.White;
                    _openButton.View.InvalidateSurface();

                    _setDoorOpenerNotActiveActionDisposable.TryDispose();
                    _setDoorOpenerNotActiveActionDisposable = null;
                };

                var interval = Observable.Interval(TimeSpan.FromMilliseconds(3000));
                _setDoorOpenerNotActiveActionDisposable =
                    interval.Subscribe((x) =>
                        {
                            RunOnUiThread(
                                setDoorOpenerNotActiveAction);
                        }
                    );
            }

            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                // On the IP gateway path, the door is opened for this caller. The call is also
                // ended when the close-call-with-key record has an SFE_CloseCallWithKey state
                // whose Value is "1". A missing record or state leaves the call running.
                if (VideoGatewayHelper.IsVgip())
                {
                    VideoGatewayHelper.HandleOpenDoorClickIp(_callerName);
                    var cancelCallOpenDoorSFD = realm.GetCloseCallWithKey().FirstOrDefault();
                    if (cancelCallOpenDoorSFD != null)
                    {
                        var cancelCallOpenDoorSFE =
                            cancelCallOpenDoorSFD.States.FirstOrDefault(sfe => sfe.Sfetype == "SFE_CloseCallWithKey");
                        if (cancelCallOpenDoorSFE?.Value == "1")
                        {
                            DratazaEngine.Instance.TerminateCallWithId(_callId);
                        }
                    }
                }
                else
                {
                    VideoGatewayHelper.HandleOpenDoorClick2F();
                }
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
            finally
            {
                // The realm is opened for this tap only and disposed even if opening the door
                // fails.
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Toggles the settings panel based on its current visibility. While the panel is open, the
        /// icon is multiplied with black on the yellow circle, and closing clears that filter.
        /// </summary>
        private void SettingsButtonOnClick(object sender, EventArgs e)
        {
            if (_settingsLayout.Visibility == ViewStates.Gone)
            {
                _settingsButton.Background = _yellowCircle;
                _settingsButton.Drawable.SetColorFilter(Color.Black, PorterDuff.Mode.Multiply);
                _settingsLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                _settingsButton.Background = _greyTransparentCircle;
                _settingsButton.Drawable.ClearColorFilter();
                _settingsLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Uses the same toggle as the settings button and also rotates the arrow icon to 180
        /// degrees when the panel opens and back to 0 when it closes.
        /// </summary>
        private void FavoritesButtonOnClick(object sender, EventArgs e)
        {
            if (_favouritesPanel.Visibility == ViewStates.Gone)
            {
                _favouritesButton.Background = _yellowCircle;
                _favouritesButton.Drawable.SetColorFilter(Color.Black, PorterDuff.Mode.Multiply);
                _favouritesPanel.Visibility = ViewStates.Visible;

                _favouritesButton.Animate().Rotation(180f).SetInterpolator(new AccelerateDecelerateInterpolator());
            }
            else
            {
                _favouritesButton.Background = _greyTransparentCircle;
                _favouritesButton.Drawable.ClearColorFilter();
                _favouritesPanel.Visibility = ViewStates.Gone;

                _favouritesButton.Animate().Rotation(0f).SetInterpolator(new AccelerateDecelerateInterpolator());
            }
        }

    }
}
