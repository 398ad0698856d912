/*
 * Wraps a SystemFunctionData record as an irrigator entry for the landscape view, copying its
 * identifiers, states and commands in the constructor. Through ISystemFunction it exposes no
 * commands and guards state reads against Realm invalidation. Enabled opens a realm, finds the
 * irrigation with the same Idsf and reads its active-zone state.
 */
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.IrrigationDetails {
    class IrrigatorDataModel : ISystemFunction {
        public string Uid { get; set; }
        public bool PopForwardLevel { get => false; set { } }
        public String Name { get; set; }
        public String DictKey { get; set; }
        public int Idsf { get; set; }
        public String UuidGateway { get; set; }
        public IList<StateSFData> States { get; }
        public IList<ActionCommand> Commands { get; }
        public string Sftype { get; set; }
        public string Sstype { get; set; }
        public int? IdAmbient { get; set; }

        public IrrigatorDataModel(SystemFunctionData sfd) {
            Uid = sfd.Uid;
            Idsf = sfd.Idsf;
            Sftype = sfd.Sftype;
            Sstype = sfd.Sstype;
            Name = sfd.Name;
            IdAmbient = sfd.IdAmbient;
            UuidGateway = sfd.UuidGateway;
            States = sfd.States;
            Commands = sfd.Commands;
        }
        public ItemsCategory Category { get => ItemsCategory.Irrigator; }
        /// <summary>
        /// Callers through ISystemFunction get a new empty list on each read, while the public
        /// Commands property keeps the list copied from the record.
        /// </summary>
        IList<ActionCommand> ISystemFunction.Commands => new List<ActionCommand>();
        public int CompareTo(ISystemFunction that) => string.CompareOrdinal(Uid, that.Uid);

        public string GatewayUid => UuidGateway;

        public string Id => Idsf.ToString();

        IList<StateSFData> ISystemFunction.States {
            get {
                try {
                    return States;
                } catch (Realms.Exceptions.RealmInvalidObjectException ex) {
                    Comm.Common.Utils.TraceException(ex);
                    return new List<StateSFData>();
                }
            }
        }

        public string SubCategory => null;

        public bool Enabled()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var IrrigatorSF = Queries.GetIrrigations(realm).FirstOrDefault(x => x.Idsf == Idsf);
            var value = IrrigatorSF?.States?.FirstOrDefault(s => s.Sfetype == IrrigationState.State_ActiveZone)?.Value;
            // The realm is disposed before returning, after the state value has been read.
            realm.TryDispose();
            // Only an explicit "0" means disabled, so a missing irrigation or state gives null and
            // the method returns true.
            return value != "0";
        }
    }
}
