/*
 * Handles a click on an ambient (room) item by opening its detail widget, if the view is enabled,
 * and then pushing a navigation token for it. The constructor takes a handler map keyed by item
 * category and hands it to the detail widget. DoAction builds two lists of Realm query
 * expressions, one for the ambient's contents and one for its parent level. It opens a Realm for
 * the lookup and disposes it after the token is pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.Ambient;
using Xamarin.Forms;
using ByMeLib.NavigationManager;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using ByMeLib.Database;
using System.Linq;
using System.Threading.Tasks;

namespace Widgets.Common.CommonBehaviour
{
    public class AmbientBehavior : IBehavior
    {
        /// <summary>
        /// Passed unchanged to every AmbientViewWidget this behavior creates.
        /// </summary>
        private readonly IDictionary<ItemsCategory, Handler> _ambientHandlerMap;

        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public AmbientBehavior(IDictionary<ItemsCategory, Handler> handlerMap)
        {
            _ambientHandlerMap = handlerMap;
        }

        /// <summary>
        /// Only Ambiente items qualify, so DoAction can safely cast the model to AmbientDataModel.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return args.ClickedItem.Model.Category == ItemsCategory.Ambiente;
        }

        public async void DoAction(EventArgsItemClicked args)
        {
            var ambient = ((AmbientDataModel)args.ClickedItem.Model).Clone<AmbientDataModel>();

            // Queries that expand the clicked ambient: child ambients (kept only with IdParent >=
            // 0 and IdAmbient > 0), its sceneries, cameras/video entry phones and SF items.
            var additionalExpandables = new List<Expression<Func<Realm,IQueryable<RealmObject>>>>()
            {
                r => Queries.GetAmbientsByIdParent(r, ambient.IdAmbient)
                    .Where(a => a.IdParent >= 0 && a.IdAmbient > 0),
                r => Queries.GetSceneriesByIdAmbient(r, ambient.IdAmbient),
                r => Queries.GetAllCameraVideoentryphoneByAmbient(r, ambient.IdAmbient),
                r => Queries.GetSFItemsWithAmbientID(r, ambient.IdAmbient)
            };
            var additionalExpandablesParent = new List<Expression<Func<Realm,IQueryable<RealmObject>>>>();
            // IdAmbient 0 is the root: its parent level is the root ambients. Otherwise the parent
            // level is the siblings under IdParent, plus ambient aggregators when IdParent is 0.
            if (ambient.IdAmbient == 0)
                additionalExpandablesParent.Add(r =>
                    Queries.GetAmbientRoot(r).Where(a => a.IdParent >= 0 && a.IdAmbient > 0));
            else
            {
                if (ambient.IdParent == 0)
                    additionalExpandablesParent.Add(r => Queries
                        .GetAggregators(r).Where(a => a.AggregatorCategory == (int)AggregatorCategories.AmbientAggregator));
                additionalExpandablesParent.Add(r => Queries
                    .GetAmbientsByIdParent(r, ambient.IdParent).Where(a => a.IdParent >= 0 && a.IdAmbient > 0));
            }

                var realm = ByMeRealmProvider.GetRealm();
                var ambientView = realm.GetAmbientViewById(ambient.IdAmbient, ambient.UuidGateway).FirstOrDefault();
                // The null-conditional check covers both a missing view and a disabled one; in
                // either case no widget is pushed.
                if (ambientView?.IsAmbientViewEnabled == true)
                {
                    var ambientViewW = new AmbientViewWidget(ambientView.PrimaryKey, true, ambient.TryGetLocalizedName(), _ambientHandlerMap);
                    await ByMeLib.ExtensionsAndUtils.NavigationExtensions.TryPushAsync(Xamarin.Forms.Application.Current.MainPage.Navigation, ambientViewW).ConfigureAwait(true);
                }

                await Task.Delay(30).ConfigureAwait(true);

            // The expressions take the Realm as a parameter, so the token does not depend on the
            // local realm disposed below.
            var token = new NavigationToken(ambient, ambient.TryGetLocalizedName(), additionalExpandablesParent, additionalExpandables);
                NavigationManager.Instance.Push(token, null);
                realm.TryDispose();
        }
    }
}
