/*
 * Extension helpers for system functions: a validity check that rejects not-implemented
 * categories, a cascading delete from a Realm database, and a test for application types.
 * RemoveFromDb deletes the owned child objects before the function itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Comm;
using Comm.Log;
using Realms;
using Xamarin.Forms;

namespace ByMeLib.DataModel
{
    public static class SystemFunctionExtensions
    {
        public static bool IsValid(this ISystemFunction @this)
        {
            // A not-implemented category is accepted only for the technical-alarm subsystem type.
            // Every other case, including a function that is not ISystemFunctionData, is logged
            // and rejected.
            if (@this.Category == Constants.ItemsCategory.NotImplemented)
            {
                ISystemFunctionData sfData = @this as ISystemFunctionData;
                if (sfData?.Sstype == "SS_Automation_TechnicalAlarm")
                {
                    return true;
                }

                LogBroker.Instance.TraceDebug($"WARNING! SF is not implemented! Name - {sfData?.Name}, Sftype - {sfData?.Sftype}, Sstype - {sfData?.Sstype}");
                return false;
            }
            return true;
        }

        public static void RemoveFromDb(this ISystemFunction @this, Realm realm)
        {
	        // Must run inside a write transaction on realm. Children are removed and their lists
	        // cleared before the parent, because a deleted Realm object's collections can no
	        // longer be read; the IsValid checks skip objects that are already deleted.
	        if (@this == null || realm == null)
	        {
		        return;
	        }
	        
            foreach (StateSFData sfState in @this.States)
            {
                if (sfState?.IsValid == true)
                {
                    realm?.Remove(sfState);
                }
            }
            @this.States?.Clear();

            foreach (ActionCommand command in @this.Commands)
            {
                if (command?.IsValid == true)
                {
                    realm?.Remove(command);
                }
            }
            @this.Commands?.Clear();

            // Besides states and commands, a SystemFunctionData also owns its last command and a
            // SceneryData owns its activators, so each of these is removed with it.
            if (@this is SystemFunctionData sfData)
            {
                if (sfData.LastCommand?.IsValid == true)
                {
                    realm?.Remove(sfData.LastCommand);
                }
            }
            else if (@this is SceneryData)
            {
                foreach (SceneryActivator activator in (@this as SceneryData).Activatorlist)
                {
                    if (activator?.IsValid == true)
                    {
                        realm?.Remove(activator);
                    }
                }
                (@this as SceneryData).Activatorlist?.Clear();
            }
            // The function itself is removed last, and only when it is a still-valid Realm-managed
            // object.
            if (@this is RealmObject && (@this as RealmObject).IsValid)
            {
                realm?.Remove(@this as RealmObject);
            }
        }
    }

    public static class SystemFunctionDataExtensions
    {
        public static bool IsApplication(this ISystemFunctionData iSfData)
        {
            // True when the function's Sftype is in the configured application list.
            return Constants.SystemFunction.SfApplicationList.Contains(iSfData.Sftype);
        }
    }
}
