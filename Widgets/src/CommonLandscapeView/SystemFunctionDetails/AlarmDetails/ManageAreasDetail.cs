using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.ByAlarm;
using ByMeLib.Resx;
using Comm.Log;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.MultipleActionDetail;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    /// <summary>
    /// Arms an area, or every area for the "all areas" function, in one of the modes the plant
    /// offers: the modes an area lists in SFE_AvailableInsertMode on a Seldatix2 plant, otherwise
    /// the enabled arm commands of the function.
    /// </summary>
    public class ManageAreasDetail : ByMeContentPage
    {
        private static readonly (string Mode, string Title)[] Seldatix2Modes =
        {
            ("ParA", AppResources.EventAreaParA), ("ParB", AppResources.EventAreaParB),
            ("ParC", AppResources.EventAreaParC), ("ParD", AppResources.EventAreaParD),
            ("Tot", AppResources.EventAreaTot)
        };

        private static readonly (string Mode, string Title)[] Modes =
        {
            ("On", AppResources.EventAreaOn), ("Int", AppResources.EventAreaInt), ("Par", AppResources.EventAreaPar)
        };

        private readonly string _uid;
        private readonly MultipleActionDetail _detail = new MultipleActionDetail { ShowAcceptButton = false };
        private readonly List<IconWidgetView> _icons = new List<IconWidgetView>();

        public ManageAreasDetail(string uid)
        {
            _uid = uid;
            NavigationPage.SetHasNavigationBar(this, false);
            var realm = ByMeRealmProvider.GetRealm();
            var item = realm.GetAllSfData().ToList().FirstOrDefault(sf => sf.Uid == uid);
            _detail.Title = item?.TryGetLocalizedName();
            foreach (var (mode, title) in GetModes(item, realm.GetAreas().ToList(), ByMeLibUtils.IsSeldatix2InPlant()))
            {
                var icon = new IconWidgetView
                {
                    ViewModel = new IconWidgetViewModel
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Circle,
                        SvgName = "SFE_aree_Attiva",
                        Title = title,
                        IsTrasparent = false
                    },
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                icon.TapCmd = new Command(_ => Arm(mode));
                _icons.Add(icon);
            }
            realm.TryDispose();
            _detail.AddIconCommands(_icons);
            _detail.CloseButtonEvent += OnClose;
            Content = _detail;
        }

        /// <summary>
        /// The modes offered: on a Seldatix2 plant those some area (or the area itself) lists as
        /// available, otherwise those whose arm command the function has enabled.
        /// </summary>
        public static List<(string Mode, string Title)> GetModes(SystemFunctionData item, List<SystemFunctionData> areas, bool isSeldatix2)
        {
            if (item == null)
                return new List<(string, string)>();
            bool isAll = item.Sftype == "SF_SaiPlant";
            if (isSeldatix2)
            {
                var available = (isAll ? areas : new List<SystemFunctionData> { item })
                    .Select(a => a.States?.FirstOrDefault(s => s.Sfetype == "SFE_AvailableInsertMode")?.Value)
                    .Where(v => !string.IsNullOrEmpty(v))
                    .SelectMany(v => AvailableInsertMode.Parse(v) ?? new List<Mode>())
                    .Select(m => m.ModeName)
                    .ToList();
                return Seldatix2Modes.Where(m => available.Contains(m.Mode)).ToList();
            }
            return Modes.Where(m => item.Commands?.FirstOrDefault(c => c.Sfetype == CommandName(m.Mode, isAll))?.Enable ?? false).ToList();
        }

        private static string CommandName(string mode, bool isAll) => $"SFE_Cmd_{mode}{(isAll ? "All" : string.Empty)}";

        /// <summary>
        /// Seldatix2 arms each area with SFE_Cmd_Insert; otherwise an area gets SFE_Cmd_&lt;mode&gt;
        /// and "all areas" SFE_Cmd_&lt;mode&gt;All with the ids of the areas.
        /// </summary>
        private void Arm(string mode)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var item = realm.GetAllSfData().ToList().FirstOrDefault(sf => sf.Uid == _uid);
            if (item != null)
            {
                bool isAll = item.Sftype == "SF_SaiPlant";
                var areas = realm.GetAreas().ToList();
                if (ByMeLibUtils.IsSeldatix2InPlant())
                {
                    var json = new CmdInsertValue { ModeName = mode }.Serialize();
                    foreach (var area in isAll ? areas : new List<SystemFunctionData> { item })
                        Send(area, "SFE_Cmd_Insert", json);
                }
                else if (isAll)
                {
                    var ids = areas.Select(a => a.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_AreaId")?.Value).Where(id => id != null);
                    Send(item, CommandName(mode, true), $"[{string.Join(",", ids)}]");
                }
                else
                {
                    Send(item, CommandName(mode, false), mode);
                }
            }
            realm.TryDispose();
            OnClose(this, EventArgs.Empty);
        }

        private static void Send(SystemFunctionData item, string commandName, string value)
        {
            var command = item.Commands?.FirstOrDefault(c => c.Sfetype == commandName);
            if (command != null)
                ConnectionSetupService.Instance.SendCommand(value, command, item.GatewayUid, DataManager.Instance.AccessCodeByAlarm, true);
            else
                LogBroker.Instance.TraceError("AREABEHAVIOR: No command " + commandName + " found for this Item");
        }

        private void OnClose(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.RemovePage(this));
            Dispose();
        }

        protected override bool OnBackButtonPressed()
        {
            OnClose(this, EventArgs.Empty);
            return true;
        }

        public override void Dispose()
        {
            _detail.CloseButtonEvent -= OnClose;
            _icons.ForEach(i => i.TryDispose());
        }
    }
}
