/*
 * Handles a click on a single alarm area item and picks the page to open. From the area's own
 * Realm record it derives whether disarming and whether arming or partial modes are offered. On
 * Seldatix2 plants these come from its available insert modes; otherwise they come from the enable
 * flag of the per-area commands. The item state and these flags choose the disarm, memory,
 * management or prohibited page. A technical alarm without burglary may open an OnAlarmDetail for
 * this uid, held in a field until its close event detaches and disposes it.
 */
using System;
using System.Linq;
using Realms;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails;
using Widgets.Common;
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
    public class AlarmAreasBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        /// <summary>
        /// This field is set only while an OnAlarmDetail opened from here is live, and the close
        /// handler clears it.
        /// </summary>
        private OnAlarmDetail _pageAlarmDetail;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.Area;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            Page pageToPush = null;

            ItemsState activeStatus = args.ClickedItem.ActiveStatus;

            string uid = ((IPlantObject)args.ClickedItem.Model).Uid;

            var realm = ByMeRealmProvider.GetRealm();

            // The record is used without a null check, so a uid with no record throws
            // NullReferenceException when States or Commands are read.
            var sfFromUuid = Queries.GetSfFromUuid(realm, uid);

            bool isSeldatix2 = ByMeLibUtils.IsSeldatix2InPlant();
            bool displayArmButton = false;
            bool displayExcludeButton = false;
            
            if (isSeldatix2)
            {
                // The mode list comes from this one area record alone, unlike the all-areas
                // behaviour, which merges every area.
                var availableInsertMode = sfFromUuid.States?.FirstOrDefault(s =>
                    s.Sfetype == "SFE_AvailableInsertMode")?.Value;
                
                if (!string.IsNullOrEmpty(availableInsertMode))
                {
                    var modes = AvailableInsertMode.Parse(availableInsertMode);
                    var availableInsertModes = modes?.Select(mode => mode.ModeName).ToList();
                    if (availableInsertModes != null)
                    {
                        // Names must match exactly. Dis enables the disarm path, and ParA to ParD
                        // or Tot enables management; a null parse result leaves both flags false.
                        displayArmButton = availableInsertModes.Contains("Dis");
                        displayExcludeButton = availableInsertModes.Contains("ParA") || availableInsertModes.Contains("ParB") ||
                                           availableInsertModes.Contains("ParC") || availableInsertModes.Contains("ParD") ||
                                           availableInsertModes.Contains("Tot");
                    }
                }
            }
            else
            {
                // Only the first command found among the three types decides. A missing command or
                // list gives false.
                displayExcludeButton = sfFromUuid.Commands?.FirstOrDefault(s =>
                    "SFE_Cmd_On".Equals(s.Sfetype) || "SFE_Cmd_Int".Equals(s.Sfetype) ||
                    "SFE_Cmd_Par".Equals(s.Sfetype))?.Enable ?? false;
                displayArmButton =
                    sfFromUuid.Commands?.FirstOrDefault(s => "SFE_Cmd_Dis".Equals(s.Sfetype))?.Enable ?? false;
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
                        // Either value may be null when the area lacks that state; the null-aware
                        // checks below treat null as not matching.
                        string areaStatus = sfFromUuid.States?.FirstOrDefault(state =>
                            state.Sfetype == "SFE_State_AreaStatus")?.Value;

                        string insertMode = sfFromUuid.States?.FirstOrDefault(s =>
                            s.Sfetype == "SFE_State_Insert")?.Value;
                        
                        // A null areaStatus fails the Technical check, so a missing status goes to
                        // the remote entry and exit branch.
                        if (activeStatus == ItemsState.Alarm && isSeldatix2 && areaStatus?.Contains("Technical") == true &&
                            areaStatus?.Contains("Burglar") == false) //Allarme tecnico senza intrusione durante ingresso
                        {
                            // This push happens immediately rather than through pageToPush, which
                            // stays null on this path.
                            if (insertMode?.Equals("Dis") == true)
                            {
                                Application.Current.MainPage.Navigation.TryPushAsync(new ManageAreasDetail(uid));
                            }
                            else if (!insertMode?.Equals("Dis") == true)
                            {
                                if (Application.Current.MainPage.Navigation.NavigationStack.Any(p =>
                                        p is OnAlarmDetail || p is ConfirmationPopUp)) { }
                                else
                                {
                                    // This page receives the area uid, unlike in the all-areas
                                    // behaviour.
                                    _pageAlarmDetail = new OnAlarmDetail(uid);
                                    _pageAlarmDetail.CloseAlarmDetailEvent += Page_CloseAlarmDetailEvent;

                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        Application.Current.MainPage.Navigation.TryPushAsync(_pageAlarmDetail);

                                        if(UIMeasure.DeviceType.IsMts())
                                            DependencyService.Get<IDisplay>().SetDisplayOn(false);
                                    });
                                }
                            }
                        }
                        else //Ingresso/Uscita da remoto
                        {
                            // Alarm memory gets its own disarm page, while Active and Alarm both
                            // use DisableAreasDetail.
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

            // pageToPush is null when the technical-alarm branch handled navigation itself or
            // opened nothing.
            if (pageToPush != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.TryPushAsync(pageToPush);
                });
            }

            // The realm is disposed before the queued pushes run, and the pages receive only the
            // uid.
            realm.TryDispose();
        }

        /// <summary>
        /// Called when the alarm page closes. It turns the display off on IsMts devices, detaches,
        /// disposes the page and clears the field so a later alarm can open a new one.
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
