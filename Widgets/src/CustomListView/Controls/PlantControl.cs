/*
 * Models one plant entry in the list: its name, type, id, gateways and display flags. Every
 * property setter raises PropertyChanged on each assignment, even when the value is unchanged.
 * Assigning Gateways recomputes PlantState from the gateways' admin ids compared with the current
 * user's uuid, and setting PlantState raises its own notification. SetPlantState logs through
 * Name, so setting Name before Gateways gives the right name in the trace output.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Xamarin.Forms;

using ByMeLib.DataModel;
using ByMeLib.UserManager;
using ByMeLib.Interfaces;

using Widgets.CustomButton;
using Comm;
using Comm.Log;
using Comm.Model;

namespace Widgets.CustomListView.Controls
{
    public class PlantControl : IItemControl, INotifyPropertyChanged
    {
        #region Properties

        IList<Gateway> _gateways;
        public IList<Gateway> Gateways
        {
            get { return _gateways; }
            // Replacing the list recomputes PlantState. Changing items inside the same list does
            // not. No notification is raised for Gateways itself, only for PlantState. With no
            // current user, the uuid passed on is null.
            set
            {
                _gateways = value;
                PlantState = SetPlantState(UserManager.Instance.CurrentUser?.Uuid);
            }
        }

        public bool IsAdmin { get; set; }

        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        PlantType _plantType;
        public PlantType PlantType
        {
            get { return _plantType; }
            set { _plantType = value; OnPropertyChanged("PlantType"); }
        }

        string _puid;
        public string Puid
        {
            get { return _puid; }
            set { _puid = value; OnPropertyChanged("Puid"); }
        }

        PlantState _plantState;
        public PlantState PlantState
        {
            get { return _plantState; }
            set { _plantState = value; OnPropertyChanged("PlantState"); }
        }
        /// <summary>
        /// Classifies the plant by comparing each gateway's AdminUuid with the current user's uuid,
        /// trying the rules in order and taking the first match. An empty gateway list passes the
        /// first All check and becomes Configured. Example with current user u1: admins [u1, ""]
        /// give PartiallyAdmin, admins [u2, ""] give PartiallyWithOtherAdmin, and admins [u1, u2]
        /// match no rule and stay Unknown.
        /// </summary>
        PlantState SetPlantState(string currentUserUuid)
        {
            // A null list means no gateway data is known yet, so the state cannot be derived.
            if (Gateways == null)
            {
                return PlantState.Unknown;
            }

            foreach (Gateway gateway in Gateways)
            {
                LogBroker.Instance.TraceDebug($"Gateway {gateway.DeviceUUID}, Installer: {gateway.InstallerUuid}, Admin: {gateway.AdminUuid}");
            }

            var plantState = PlantState.Unknown;
            // When no gateway has an admin, the plant has not been handed to anyone.
            if (Gateways.All(g => string.IsNullOrEmpty(g.AdminUuid)))
            {
                LogBroker.Instance.TraceDebug($"Plant {Name} - {PlantState.Configured}");
                plantState = PlantState.Configured;
            }
            else if (Gateways.All(g => g.AdminUuid == currentUserUuid))
            {
                LogBroker.Instance.TraceDebug($"Plant {Name} - {PlantState.DeliveredAdmin}");
                plantState = PlantState.DeliveredAdmin;
            }
            else if (Gateways.All(g => !string.IsNullOrEmpty(g.AdminUuid) && g.AdminUuid != currentUserUuid))
            {
                LogBroker.Instance.TraceDebug($"Plant {Name} - {PlantState.Delivered}");
                plantState = PlantState.Delivered;
            }
            else if (Gateways.Any(g => g.AdminUuid == currentUserUuid) && !Gateways.Any(g => !string.IsNullOrEmpty(g.AdminUuid) && g.AdminUuid != currentUserUuid)
                && Gateways.Any(g => string.IsNullOrEmpty(g.AdminUuid)))
            {
                LogBroker.Instance.TraceDebug($"Plant {Name} - {PlantState.PartiallyAdmin}");
                plantState = PlantState.PartiallyAdmin;
            }
            else if (Gateways.Any(g => g.AdminUuid != currentUserUuid) && !Gateways.Any(g => !string.IsNullOrEmpty(g.AdminUuid) && g.AdminUuid == currentUserUuid)
                && Gateways.Any(g => string.IsNullOrEmpty(g.AdminUuid)))
            {
                LogBroker.Instance.TraceDebug($"Plant {Name} - {PlantState.PartiallyWithOtherAdmin}");
                plantState = PlantState.PartiallyWithOtherAdmin;
            }
            else
            {
                LogBroker.Instance.TraceDebug("Plant " + Name + " - " + PlantState.Unknown.ToString());
            }

            return plantState;
        }

        #endregion

        #region IItemControl

        bool _isClicked;
        public bool IsClicked
        {
            get { return _isClicked; }
            set { _isClicked = value; OnPropertyChanged("IsClicked"); }
        }

        int _textSize;
        public int TextSize
        {
            get { return _textSize; }
            set { _textSize = value; OnPropertyChanged("TextSize"); }
        }

        /// <summary>
        /// Defaults to true, so a new plant row can be tapped until told otherwise.
        /// </summary>
        bool _clickable = true;
        public bool Clickable
        {
            get { return _clickable; }
            set { _clickable = value; OnPropertyChanged("Clickable"); }
        }

        bool _alreadyChecked;
        public bool AlreadyChecked
        {
            get { return _alreadyChecked; }
            set { _alreadyChecked = value; OnPropertyChanged("AlreadyChecked"); }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion
    }
}
