/*
 * Persists one command in Realm and lets it be listed as an ISystemFunction in the Comando
 * category. Command() returns a delegate that builds ActionArgs from this record's Idsf and
 * Sfetype plus a value given by the caller. Enabled() depends only on which gateways are
 * connected. Commands and States are always empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ByMeLib.Connections;
using ByMeLib.DataModel;

using Realms;
using Comm.IPConnector.RequestArgs;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class ActionCommand : RealmObject, ISystemFunction, IPlantObject, IComparable<ISystemFunction>
    {
        [PrimaryKey]
        [Preserve]
        public string Uid { get; set; }

        [Preserve]
        public int? Idsf { get; set; }
        [Preserve]
        public string Sfetype { get; set; }
        [Preserve]
        public string Value { get; set; }

        [Preserve]
        public bool? Enable { get; set; }

        /// <summary>
        /// Marked Ignored, so Realm does not store it. GatewayUid returns only what was set on this
        /// instance in memory.
        /// </summary>
        [Ignored]
        public string GwUuid { get; set; }

        [Preserve]
        public ActionCommand()
        {
            // The delegate is bound once per instance. It reads Idsf and Sfetype each time it is
            // invoked, so later changes to them show up in the args it builds.
            _commandToExec = CommandImplementation;
        }

        private readonly Func<string, ActionArgs> _commandToExec;

        private ActionArgs CommandImplementation(string value)
        {
            // The stored Value property is not used here: the args carry the value passed to the
            // delegate.
            return new ActionArgs()
            {
                Idsf = Idsf,
                Sfetype = Sfetype,
                Value = value,
            };
        }

        public bool Enabled()
        {
            // True when any connected gateway has model AG, AG+ or BLEG. This command's own Enable
            // and GwUuid play no part.
            return ConnectionSetupService.Instance.ConnectedGateways.Any(gateway =>
                gateway.Model == "AG" || gateway.Model == "AG+" || gateway.Model == "BLEG");
        }

        /// <summary>
        /// per essere conforme all'interfaccia ISystemFunction
        /// </summary>
        public string Id => Idsf.ToString();

        public Constants.ItemsCategory Category => Constants.ItemsCategory.Comando;

        public string SubCategory => null;
        
        [Ignored]
        public bool PopForwardLevel => true;

        /// <summary>
        /// Each get builds a new empty list, so anything added to it is lost.
        /// </summary>
        public IList<ActionCommand> Commands => new List<ActionCommand>();
        public IList<StateSFData> States => new List<StateSFData>();

        public Func<string, ActionArgs> Command() => _commandToExec;

        public string GatewayUid => GwUuid;

        public int CompareTo(ISystemFunction other)
        {
            // Equal uids give 0 and anything else gives -1, so this only tests equality and is not
            // an ordering.
            return Uid == other.Uid ? 0 : -1;
        }
    }
}
