/*
 * Builds the choices shown when a favourite, identified by uid and category, is being added to a
 * destination: home, an ambient view and, for some categories, video-entryphone plates. The
 * constructor reads the Realm it is given. CheckView finds the first ambient whose view can hold
 * the item, and SetFavouriteTitle resolves a display name from the category. The destination lists
 * and title texts are then built from those results. CanAddFavourites works apart from this,
 * opening its own Realm to check a parent's favourite count against a limit.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using System.Collections.Generic;
using System.Linq;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Favourites
{
    public class SelectFavouriteDestinationModel : BaseViewModel
    {
        private readonly ItemsCategory _itemsCategory;
        private readonly string _uid;
        /// <summary>
        /// Highlight colour for the item's name in the top bar text.
        /// </summary>
        private readonly Color _activeColor;

        /// <summary>
        /// Set by CheckView: whether some ambient view can contain the item, and whether that view
        /// already lists it.
        /// </summary>
        private bool _hasView = false;
        private bool _isAlreadyInTheView = false;

        #region Observable Properties
        private List<IconWidgetViewModel> _nonSfDestinations;
        public List<IconWidgetViewModel> NonSFDestinations
        {
            get
            {
                return _nonSfDestinations;
            }

            set
            {
                SetProperty(ref _nonSfDestinations, value);
            }
        }

        private List<IconWidgetViewModel> _plates;
        public List<IconWidgetViewModel> Plates
        {
            get
            {
                return _plates;
            }

            set
            {
                SetProperty(ref _plates, value);
            }
        }

        /// <summary>
        /// Pairs of text and colour shown as one centred line; filled only when IsMts is false.
        /// </summary>
        private List<(string, Color)> _topBarFormattedCenteredText;
        public List<(string, Color)> TopBarFormattedCenteredText
        {
            get => _topBarFormattedCenteredText;
            set => SetProperty(ref _topBarFormattedCenteredText, value);
        }

        private string _favouriteTitle;
        public string FavouriteTitle
        {
            get { return _favouriteTitle; }
            set { SetProperty(ref _favouriteTitle, value); }
        }

        private string _titleText;
        public string TitleText { get => _titleText; set => SetProperty(ref _titleText, value); }

        private AmbientViewDataModel _ambientViewDataModel;
        public AmbientViewDataModel AmbientViewDataModel { get => _ambientViewDataModel; set => SetProperty(ref _ambientViewDataModel, value); }

        private ISystemFunctionData _SystemFunctionData;
        public ISystemFunctionData SystemFunctionData { get => _SystemFunctionData; set => SetProperty(ref _SystemFunctionData, value); }

        #endregion



        public SelectFavouriteDestinationModel(Realm realm, string uid, ItemsCategory itemsCategory)
        {
            _activeColor = UIHelper.Yellow;
            _itemsCategory = itemsCategory;
            _uid = uid;

            List<IconWidgetViewModel> nonsfDestinations = new List<IconWidgetViewModel>();
            List<FavouriteModel> favouritesList = Queries.GetFavouritesFor(realm).ToList();

            // CheckView must run first because the ambient-view destination below depends on the
            // flags it sets. SetFavouriteTitle must run before the top bar is built, since the top
            // bar reads FavouriteTitle.
            CheckView(realm);
            SetFavouriteTitle(realm);

            if(!IsMts)
            {
                // The name is copied into the top bar here, then TitleText and FavouriteTitle are
                // cleared so the name appears only once. In the other branch the name stays in
                // FavouriteTitle and TitleText holds the heading.
                TopBarFormattedCenteredText = new List<(string, Color)>
                {
                    (AppResources.AddFavouriteTitle,Color.White),
                    (FavouriteTitle,_activeColor)
                };
                TitleText = string.Empty;
                FavouriteTitle = string.Empty;
            }
            else
            {
                TitleText = AppResources.AddFavouriteTitle;
            }

            // Home is offered only when no favourite from GetFavouritesFor has this uid. With no
            // favourites at all, All returns true, so home is offered.
            if (favouritesList.All(x => x.UniqueId != _uid))
            {
                IconWidgetViewModel homeIconWidget = new IconWidgetViewModel(null, false,false)
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Square,
                    SvgName = "SS_system bar_home",
                    Title = AppResources.HomeText,
                    IsTrasparent = false
                };

                nonsfDestinations.Add(homeIconWidget);
            }

            // The ambient view is offered only when an ambient with a view contains the item and
            // that view does not already list it.
            if(_hasView && !_isAlreadyInTheView)
            {
                IconWidgetViewModel ambientViewIconWidget = new IconWidgetViewModel(null, false, false)
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Square,
                    SvgName = "SS_vistamb",
                    Title = AppResources.AmbientView,
                    IsTrasparent = false
                };

                nonsfDestinations.Add(ambientViewIconWidget);
            }

            NonSFDestinations = nonsfDestinations;

            // Aggregator categories never get plates. Plates stays unassigned for them and for any
            // category outside the list below.
            if (!itemsCategory.IsSfAggregator())
            {
                switch (itemsCategory)
                {
                    case ItemsCategory.teleloop:
                    case ItemsCategory.videocontrollo:
                    case ItemsCategory.irrigazione:
                    case ItemsCategory.vcAiria:
                    case ItemsCategory.addons:
                    case ItemsCategory.DCWaterMeter:
                    case ItemsCategory.VCAddonsCamera:
                    case ItemsCategory.OIWaterMeter:
                    case ItemsCategory.StatoSfBase:
                    case ItemsCategory.videocitofonia:
                    case ItemsCategory.telecamere:
                    case ItemsCategory.DCGasMeter:
                    case ItemsCategory.OIGasMeter:
                        // The item's existing plate favourite, if any, names through
                        // ParentUniqueId the plate it already sits under.
                        FavouriteModel favourite = Queries.GetFavouritesOfPlates(realm).FirstOrDefault(f => f.UniqueId == _uid);
                        // Every plate is offered except that parent; when there is no favourite or
                        // it has no parent, all plates are kept. Each plate becomes a square
                        // inactive icon with its localized name.
                        Plates = Queries.GetVideoentryphonePlates(realm).ToList().Where(x => favourite?.ParentUniqueId == null || favourite.ParentUniqueId != x?.Uid)
                                                                                .ToList().Select(x => new IconWidgetViewModel(x, false, false)
                                                                                {
                                                                                    State = IconWidgetState.NotActive,
                                                                                    Shape = IconWidgetShape.Square,
                                                                                    SvgName = "SFE_esterno",
                                                                                    Title = x.TryGetLocalizedName(),
                                                                                    IsTrasparent = false
                                                                                })
                                                                                .ToList();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Walks the ambients in query order and stops at the first one that has an ambient view
        /// and contains the item. It stores that view, the matched item and whether the view
        /// already has an element with this uid. If no ambient matches, the flags stay false and
        /// the fields stay null.
        /// </summary>
        private void CheckView(Realm realm)
        {
            List<AmbientDataModel> ambients = Queries.GetAmbients(realm).ToList();

            foreach (AmbientDataModel ambientDataModel in ambients)
            {
                int idAmbient = ambientDataModel.IdAmbient;
                string gatewayUuid = ambientDataModel.UuidGateway;
                AmbientViewDataModel ambientViewDataModel = Queries.GetAmbientViewById(realm, idAmbient, gatewayUuid).FirstOrDefault();

                if (ambientViewDataModel != null)
                {
                    var SfItemData = CheckItem(idAmbient, realm);
                    if (SfItemData != null)
                    {
                        _hasView = true;
                        // The backing fields are written directly here rather than through the
                        // properties.
                        _ambientViewDataModel = ambientViewDataModel;
                        _SystemFunctionData = SfItemData;
                        _isAlreadyInTheView = ambientViewDataModel.Elements.Any(x => x.SfUniqueId == _uid);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches the ambient's system functions, then its scenarios, then its video-entryphone
        /// cameras for an entry with this uid, and returns the first match or null.
        /// </summary>
        private ISystemFunctionData CheckItem(int _idAmbient, Realm realm)
        {
            ISystemFunctionData item = null;
            var _sfList = Queries.GetSFItemsWithAmbientIDForAmbientView(realm, _idAmbient).ToList().Find(x => x.Uid == _uid);

            if (_sfList != null)
                item = _sfList;
            else
            {
                var _scnList = Queries.GetSceneriesByIdAmbient(realm, _idAmbient).ToList().Find(x => x.Uid == _uid);
                if (_scnList != null)
                    item = _scnList;

                else
                {
                    var _videoeentryphoneList = Queries.GetAllCameraVideoentryphoneByAmbient(realm, _idAmbient).ToList().Find(x => x.Uid == _uid);
                    if (_videoeentryphoneList != null)
                        item = _videoeentryphoneList;
                }
            }

            return item;
        }

        private void SetFavouriteTitle(Realm realm)
        {
            // Aggregator categories get a generic title, but only when a normal or energy
            // aggregator of that category exists; otherwise FavouriteTitle stays null.
            if (_itemsCategory.IsSfAggregator())
            {
                AggregatorModel aggregatorModel = Queries.GetAggregators(realm).FirstOrDefault(agg => agg.AggregatorCategory == (int)_itemsCategory);
                AggregatorModel energyAggregator = Queries.GetEnergyAggregators(realm).FirstOrDefault(agg => agg.AggregatorCategory == (int)_itemsCategory);
                if (aggregatorModel != null || energyAggregator != null)
                    FavouriteTitle = AggregatorViewModel.GetTitle(_itemsCategory);
            }
            else if (_itemsCategory == ItemsCategory.Scenario)
            {
                // Scenario uids, like ambient uids below, are numeric ids; a non-numeric uid
                // leaves the title unset.
                if (int.TryParse(_uid, out int scnId))
                {
                    SceneryData scnData = Queries.GetSceneries(realm, true).FirstOrDefault(scn => scn.Idsf == scnId);
                    FavouriteTitle = scnData?.TryGetLocalizedName();
                }
            }
            else if (_itemsCategory == ItemsCategory.ambienti)
            {
                
                if (int.TryParse(_uid, out int ambId))
                {
                    AmbientDataModel ambientData = Queries.GetAmbients(realm).FirstOrDefault(amb => amb.IdAmbient == ambId);
                    FavouriteTitle = ambientData?.TryGetLocalizedName();
                }
            }
            else 
            {
                SystemFunctionData sfData = realm.Find<SystemFunctionData>(_uid);
                SfDataVideoEntryphone videoentryphone = null;

                // When no system function has this uid, the part before the first dash is read as
                // a video-entryphone id, so "12-3" gives 12. If that part is not a number,
                // TryParse leaves sfId at 0.
                if (sfData == null) 
                {
                    int.TryParse(_uid.Split('-').FirstOrDefault(), out int sfId );

                    videoentryphone = realm.Find<SfDataVideoEntryphone>(sfId);
                    if (videoentryphone != null)
                        FavouriteTitle = videoentryphone.TryGetLocalizedName();
                    return;
                }

                FavouriteTitle = sfData.TryGetLocalizedName();
            }
        }

        public bool CanAddFavourites(string parentUid)
        {
            // Opens its own Realm and disposes it after counting.
            Realm realm = ByMeRealmProvider.GetRealm();
            int favouritesCount = Queries.GetFavouritesFor(realm, parentUid).ToList().Count;
            realm.TryDispose();
            // A parent holds at most nine favourites: eight existing gives true, nine gives false.
            return favouritesCount < 9;
        }
    }
}
