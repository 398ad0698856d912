using System;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.CommonLandscapeView.VideoCall.OutgoingCall;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// The cameras' view: a camera or plate of the cameras' list opens the outgoing-call page in its
    /// camera form (its left panel lists the cameras, CameraBehaviour gives it the camera panels);
    /// closing ends the engine's video session.
    /// </summary>
    public class CameraBehaviour : ICallBehavior, IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args) =>
            ((IPlantObject)args.ClickedItem.Model).Category is ItemsCategory.Camera or ItemsCategory.Plate;

        public void DoAction(EventArgsItemClicked args) =>
            Application.Current.MainPage.Navigation.TryPushAsync(
                new OutgoingCall((SfDataVideoEntryphone)args.ClickedItem.Model, this, new Command(_ => { }), true));

        public void CloseCall()
        {
            DratazaManager.GetDratazaEngine().TerminateAllCalls();
            LogBroker.Instance.TraceDebug("camera view closed");
        }
    }
}
