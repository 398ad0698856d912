/*
 * Handles a click on the all-areas alarm item by choosing which area page to open. It opens a
 * Realm and derives two flags: whether disarming is offered and whether arming or partial modes
 * are offered. On Seldatix2 plants these come from every area's available insert modes; otherwise
 * they come from the enable flag of the all-areas commands. The item state and those flags pick
 * the page. A technical-only alarm may instead open an OnAlarmDetail, which is held in a field
 * until its close event unsubscribes and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.ByAlarm;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class AlarmAllAreasBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        /// <summary>
        /// Holds the alarm page opened by DoAction so the close handler can detach and dispose it;
        /// it is null when no such page is open.
        /// </summary>
        private OnAlarmDetail _pageAlarmDetail;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            // The model is cast without a check, so a model that does not implement IPlantObject
            // throws InvalidCastException.
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.AllAreas;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            Page pageToPush = null;

            ItemsState activeStatus = args.ClickedItem.ActiveStatus;

            string uid = ((IPlantObject)args.ClickedItem.Model).Uid;

            // The realm is opened here and disposed at the end of DoAction; sfFromUuid and areas
            // are both read from it.
            var realm = ByMeRealmProvider.GetRealm();

            var sfFromUuid = Queries.GetSfFromUuid(realm, uid);

            var areas = Queries.GetAreas(realm).ToList();

            bool isSeldatix2 = ByMeLibUtils.IsSeldatix2InPlant();
            bool displayArmButton = false;
            bool displayExcludeButton = false;

            // Each area's status text is joined with no separator, so a later Contains check
            // matches if any area has that word. For example, statuses Technical and Burglar give
            // TechnicalBurglar, which contains both.
            string areaStatus = string.Empty;
            // Holds one entry per area, or an empty string when the area has no insert state, so
            // it stays aligned with areas.
            List<string> insertMode = new List<string>();
            
            if (isSeldatix2)
            {
                // Holds one list of mode names per area that reports available insert modes; areas
                // without that state add nothing.
                var availableInsertMode = new List<List<string>>();

                areas.ForEach(area =>
                {
                    string aim = area.States?.FirstOrDefault(s =>
                        s.Sfetype == "SFE_AvailableInsertMode")?.Value;

                    if (!string.IsNullOrEmpty(aim))
                    {
                        var modes = AvailableInsertMode.Parse(aim);
                        availableInsertMode.Add(modes?.Select(mode =>
                            mode.ModeName).ToList());
                    }

                    areaStatus += area.States?.FirstOrDefault(state =>
                        state.Sfetype == "SFE_State_AreaStatus")?.Value ?? string.Empty;

                    insertMode.Add(area.States?.FirstOrDefault(s =>
                        s.Sfetype == "SFE_State_Insert")?.Value ?? string.Empty);
                });

                // When no area reports modes, both flags stay false, so every state ends at
                // DisablingProhibitedAreasDetail.
                if(availableInsertMode.Count > 0)
                {
                    // List.Contains compares whole names, so Dis must be in at least one area's
                    // list. Exclusion is offered if any area lists a partial or total mode.
                    displayArmButton = availableInsertMode.Any(state => state.Contains("Dis"));
                    displayExcludeButton = availableInsertMode.Any(state => state.Contains("ParA") ||
                                                                    state.Contains("ParB") || state.Contains("ParC") ||
                                                                    state.Contains("ParD") || state.Contains("Tot"));
                }
            }
            else
            {
                // FirstOrDefault takes the first of the three command types found, and only its
                // Enable flag counts. A missing command or list gives false.
                displayExcludeButton = sfFromUuid.Commands?.FirstOrDefault(s =>
                    "SFE_Cmd_OnAll".Equals(s.Sfetype) || "SFE_Cmd_IntAll".Equals(s.Sfetype) ||
                    "SFE_Cmd_ParAll".Equals(s.Sfetype))?.Enable ?? false;
                displayArmButton =
                    sfFromUuid.Commands?.FirstOrDefault(s => "SFE_Cmd_DisAll".Equals(s.Sfetype))?.Enable ?? false;
            }

            // Armed (with or without alarm memory) and alarmed lead to the disarm-side pages; disarmed ones to
            // area management.
            switch (activeStatus)
            {
                case ItemsState.Active:
                case ItemsState.AlarmMemory:
                case ItemsState.Alarm:
                    if (displayArmButton)
                    {
                        // This branch handles a technical alarm with no burglary in any area, and
                        // only on SELDATIX2 plants.
                        if (activeStatus == ItemsState.Alarm && isSeldatix2 && areaStatus.Contains("Technical") &&
                            !areaStatus.Contains("Burglar"))
                        {
                            //tutte le aree in modalità esclusa non è ingressabile
                            if (insertMode.All(x => x == "Dis"))
                            {
                                pageToPush = new ManageAreasDetail(uid);
                            }
                            else if (Application.Current.MainPage.Navigation.NavigationStack.Any(p =>
                                         p is OnAlarmDetail || p is ConfirmationPopUp)) { }
                            else
                            {
                                // The page is stored in the field before subscribing so the close
                                // handler can reach it. It is pushed here and not through
                                // pageToPush.
                                _pageAlarmDetail = new OnAlarmDetail(null);
                                _pageAlarmDetail.CloseAlarmDetailEvent += Page_CloseAlarmDetailEvent;

                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage.Navigation.TryPushAsync(_pageAlarmDetail);

                                    if(UIMeasure.DeviceType.IsMts())
                                        DependencyService.Get<IDisplay>().SetDisplayOn(false);
                                });
                            }
                        }
                        else
                        {
                            if (activeStatus == ItemsState.AlarmMemory)
                            {
                                pageToPush = new DisableAreasDetailMemory(uid);
                            }
                            else
                            {
                                pageToPush = new DisableAreasDetail(uid);
                            }
                        }
                    }
                    else
                    {
                        pageToPush = new DisablingProhibitedAreasDetail(uid);
                    }

                    break;
                default:
                    if (displayExcludeButton)
                    {
                        pageToPush = new ManageAreasDetail(uid);
                    }
                    else
                    {
                        pageToPush = new DisablingProhibitedAreasDetail(uid);
                    }

                    break;
            }

            // pageToPush is null only on the technical-alarm path, which pushes its own page or
            // none.
            if (pageToPush != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.TryPushAsync(pageToPush);
                });
            }

            // The realm is disposed at once; the pushes above are only queued on the main thread,
            // and the pages receive just the uid.
            realm.TryDispose();
        }
        
        /// <summary>
        /// Runs when the alarm page signals close. It turns the display off on IsMts devices,
        /// unsubscribes so the handler runs once per page, disposes the page and clears the field.
        /// </summary>
        private void Page_CloseAlarmDetailEvent(object sender, EventArgs e)
        {
            if(UIMeasure.DeviceType.IsMts())
                DependencyService.Get<IDisplay>().SetDisplayOn(false);

            _pageAlarmDetail.CloseAlarmDetailEvent -= Page_CloseAlarmDetailEvent;
            _pageAlarmDetail.TryDispose();
            _pageAlarmDetail = null;
        }
    }
}
