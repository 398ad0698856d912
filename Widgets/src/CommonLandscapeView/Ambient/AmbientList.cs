/*
 * Shows the ambients returned by a Realm query as rows in a ByMeList, and opens a detail page when
 * a row's main area is tapped. The constructor opens a Realm instance, hooks the tap handler and
 * subscribes to the query. Each notification rebuilds every row in one ObservableCollection.
 * ItemsSource is bound only when a notification arrives with null changes, which Realm sends
 * first; later rebuilds change the same collection in place. Dispose unhooks the handler and
 * releases the subscription, Realm, view models and rows.
 */
namespace Widgets.CommonLandscapeView.Ambient
{
    using Realms;

    using ByMeLib.Database;
    using ByMeLib.DataModel;
    using ByMeLib.ExtensionsAndUtils;
    using ByMeLib.Resx;
    using ByMeLib.Helper;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Widgets.ByMeListWidget.ByMeRowWidget.AmbientRow;
    using Widgets.ByMeListWidget.ByMeRowWidget;
    using Widgets.ByMeListWidget;
    using Widgets.IconWidget.ViewModels;

    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Essentials;
    using static ByMeLib.Constants;
    using System.Threading.Tasks;

    public sealed class AmbientList : ByMeContentView
    {
        #region Attributes

        private readonly ObservableCollection<RowModel> _ambientListSource;
        private readonly Realm _realmInstance;
        private ByMeList _ambientList;
        /// <summary>
        /// Token for the query subscription; disposing it in Dispose stops further ListCallbackSub
        /// calls.
        /// </summary>
        private readonly IDisposable _ambientsSubscription;

        /// <summary>
        /// Holds every view model created for a row, so Dispose can dispose each of them.
        /// </summary>
        private readonly List<AmbientViewModel> _viewModels;

        #endregion //end Attributes

        public AmbientList()
        {
            // This view owns the Realm instance: CreateList queries it on every rebuild, and
            // Dispose disposes it.
            _realmInstance = ByMeRealmProvider.GetRealm(false);

            // ---------------------------------- set up the list -----------------------------
            _ambientListSource = new ObservableCollection<RowModel>();

            _ambientList = new ByMeList();
            _ambientList.IconTapped += List_IconTapped;

            Content = _ambientList;
            _viewModels = new List<AmbientViewModel>();
            // ----------------------------------------------------------------------------

            // subscribe to the database events
            _ambientsSubscription = Queries.GetAGAmbient(_realmInstance).SubscribeForNotifications(ListCallbackSub);
        }

        #region helper methods
        private void ListCallbackSub(IRealmCollection<AmbientDataModel> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                // On a notification error the list keeps whatever rows it last showed.
                return;
            }

            //create the list
            CreateList(sender); // note: we dont wanna use "changes" because it wont reload the list upon scenario changes

            // A null change set marks the first notification, so ItemsSource is assigned once and
            // later rebuilds show up through the collection's own change events.
            if (changes == null)
            {
                if (DeviceInfoMobile.IsIOS)
                {
                    // On iOS the assignment waits 20 ms and then runs on the main thread, and the
                    // callback returns without binding directly.
                    Task.Run(async () =>
                    {
                        await Task.Delay(20).ConfigureAwait(true); // needs to free the thread - iOS - awaiting helps
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            _ambientList.ItemsSource = _ambientListSource;
                        });
                    });
                    return;
                }

                _ambientList.ItemsSource = _ambientListSource;
            }
        }

        private void CreateList(IRealmCollection<AmbientDataModel> ambientDataList)
        {
            // Rebuilds from scratch, so the rows always follow the current query order.
            _ambientListSource.Clear();

            ambientDataList.ForEach(ambient =>
            {
                var ambientViewModel = new AmbientViewModel(ambient, false);

                var parentId = ambient.IdParent;
                // Finds the parent ambient by IdParent on the same gateway; if none matches, its
                // name shows as empty in the description.
                var ambientNumber = Queries.GetAmbients(_realmInstance).FirstOrDefault(a => a.IdAmbient == parentId && a.UuidGateway == ambient.UuidGateway);

                // Counts non-scenario items in this ambient, then adds its scenarios, e.g. 3 items
                // plus 2 scenarios gives 5.
                var systemFunctionsList = Queries.GetSFItemsWithAmbientIDForAmbientView(_realmInstance, ambient.IdAmbient).ToList().Where(sf => sf.Category != ByMeLib.Constants.ItemsCategory.Scenario).Count();
                systemFunctionsList += Queries.GetSceneriesByIdAmbient(_realmInstance, ambient.IdAmbient).Count();

                // The description reads the first resource text, the parent's name, the count and
                // the second resource text, e.g. "<text1> Kitchen, 5 <text2>". The right button
                // shows only when IdAmbient is above zero; a null model also hides it.
                var rowModel = new AmbientRowModel
                {
                    MainText = new List<(string TextToDisplay, Color TextColor)>
                        {
                            (ambientViewModel.Title, Color.White)
                        },

                    Description = new List<(string TextToDisplay, Color TextColor)>
                        {
                            (AppResources.AmbientListDescription1 + " "
                            + $"{ambientNumber?.TryGetLocalizedName()}, " + systemFunctionsList + " " +
                            AppResources.AmbientListDescription2, UIHelper.LightGray)
                        },

                    AmbientDataModel = ambient.ToUnmanaged() as AmbientDataModel,
                    IsRightButtonVisible = (ambientViewModel.Model as AmbientDataModel)?.IdAmbient > 0 // All apartments does not have a right button
                };

                _viewModels.Add(ambientViewModel);
                _ambientListSource.Add(rowModel);
            });
        }

        #endregion

        #region events

        void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            // Only taps on the main rectangle of an ambient row open details; other buttons are
            // ignored here.
            if (e is AmbientRowIconTapped clickedAmbient && e.Id is RowButton.MainRect)
            {
                AmbientDetails ambientDetailsPage =
                    new AmbientDetails(new AmbientViewModel(clickedAmbient.AmbientDataModel.ToUnmanaged() as AmbientDataModel, false));

                Navigation.TryPushAsync(ambientDetailsPage);
            }
        }
        #endregion

        public override void Dispose()
        {
            Widgets.Common.Utils.FastCellCache?.FlushAllCaches();
            _realmInstance?.TryDispose();
            _ambientsSubscription?.TryDispose();

            // Unhooking the handler and nulling Content drops the view's references to the list
            // control.
            _ambientList.IconTapped -= List_IconTapped;
            _ambientList = null;
            Content = null;

            foreach (var vm in _viewModels)
            {
                vm.TryDispose();
            }

            _viewModels.Clear();

            _ambientListSource.Clear();
        }
    }
}
