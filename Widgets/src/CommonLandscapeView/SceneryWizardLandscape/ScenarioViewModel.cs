/*
 * Holds the state of a scenario being edited: its name, scene id, gateway, chosen ambient,
 * selected function ids and four separate groups of activators. It also defines a value-based
 * equality comparer for activator arguments. The constructor replaces any null list with an empty
 * one, so callers can add to each list without null checks.
 */
using System;
using System.Collections.Generic;
using Comm.IPConnector.RequestArgs;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape
{
    public class ScenarioViewModel
    {
        public List<string> SelectedSFsId { get; set; }

        public string ScenarioName { get; set; }

        public int SelectedAmbient { get; set; }

        public string SceneId { get; set; }

        public string GatewayUuid { get; set; }

        public List<ActivatorArgs> SelectedActivators { get; set; }

        public List<ActivatorArgs> SelectedSaiActivators { get; set; }

        public List<ActivatorArgs> SelectedLogicProgramActivators { get; set; }

        public List<ActivatorArgs> SelectedVideoentryphoneActivators { get; set; }

        public bool IsAddedForHome { get; set; }

        public ScenarioViewModel(
            string gatewayUuid = null,
            string id = "",
            string name = "",
            List<string> sf = null,
            List<ActivatorArgs> activators = null,
            List<ActivatorArgs> saiActivators = null,
            List<ActivatorArgs> logicProgramActivators = null,
            List<ActivatorArgs> videoentryphoneActivators = null,
            int ambient = -1 )
        {   
            SelectedSFsId = sf ?? new List<string>();
            SelectedActivators = activators ?? new List<ActivatorArgs>();
            SelectedSaiActivators = saiActivators ?? new List<ActivatorArgs>();
            SelectedLogicProgramActivators = logicProgramActivators ?? new List<ActivatorArgs>();
            SelectedVideoentryphoneActivators = videoentryphoneActivators ?? new List<ActivatorArgs>();
            ScenarioName = name;
            SelectedAmbient = ambient;
            SceneId = id;
            GatewayUuid = gatewayUuid;
        }
    }

    public class ActivatorArgsEqualityComparer : IEqualityComparer<ActivatorArgs>
    {
        public bool Equals(ActivatorArgs x, ActivatorArgs y)
        {
            // Null on either side gives false, even when both are null, so null never matches
            // null.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            // Idsf, Sfetype and Value must all match; the comparison is ordinal and
            // case-sensitive.
            return (x.Idsf == y.Idsf) && string.Equals(x.Sfetype, y.Sfetype) && string.Equals(x.Value, y.Value);
        }

        public int GetHashCode(ActivatorArgs obj)
        {
            unchecked
            {
                // Hashes the same three fields that Equals compares, so equal activators hash
                // alike. For example, Idsf 1 with null Sfetype and Value gives 1*397^0=397, then
                // 397*397^0=157609.
                var hashCode = obj.Idsf;
                // A null string adds 0, and overflow wraps instead of throwing because the block
                // is unchecked.
                hashCode = (hashCode * 397) ^ (obj.Sfetype?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (obj.Value?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
