using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using System;
using Widgets.CommonLandscapeView.Audio.Model;

namespace Widgets.CommonLandscapeView.Audio
{
    /// <summary>
    /// Base details page for audio
    /// </summary>
    /// <seealso cref="ByMeLib.CustomViews.ByMeContentPage" />
    public abstract class AudioDetailsBase : ByMeContentPage
    {
        protected AudioViewModel ViewModel;  protected string Uid;
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        protected bool IsScenario { get; }

        protected AudioDetailsBase(bool isScenario)
        {
            IsScenario = isScenario;
        }

        
        
        #region EventHandlerMethods

        /// <summary>
        /// Handles multiple-type events as the selection and the modifications inside the ViewModel
        /// </summary>
        protected abstract void SelectMusicEventHandler( object sender, EventArgs e );
        protected abstract void ModifyRadioEventHandler( object sender, int e );
        protected abstract void Close();
        protected abstract void AudioCallback( Realms.IRealmCollection<ByMeLib.DataModel.SystemFunctionData> sender, Realms.ChangeSet changes, Exception error );

        #endregion

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        protected void InitViewModel()
        {
            // The mask has five characters: four set by device type, then one for scenario mode.
            // For example, a laptop outside a scenario gives "10010", and any other device in a
            // scenario gives "10001".
            string vMask = UIMeasure.DeviceType != DeviceType.Laptop ? "1000" : "1001";
            vMask += IsScenario ? "1" : "0";

            // Uid and IsScenario are read at this point, so a derived class must set Uid before
            // calling InitViewModel. A later change does not reach the view model.
            ViewModel = new AudioViewModel(Uid, IsScenario, AudioCallback)
            {
                //TopBar Rules
                TopBarVisibilityMask = vMask,
                TopBarSVGLeftImage = "SS_home_close",
                TopBarSVGRightImage = IsScenario ? "SS_home_confirm" : null,

                LeftButtonTopBarTapped = new Xamarin.Forms.Command( _ => {
                    // Listeners are notified before the subclass Close runs, in the same order for
                    // both buttons.
                    InvokeClose();
                    Close();
                } ),
                RightButtonTopBarTapped = new Xamarin.Forms.Command(_ => {
                    InvokeAccept();
                    Close();
                } ),

                //Bind the event handlers to the ViewModelEventHandler
                ModifyRadioEventHandler = ModifyRadioEventHandler,
                SelectMusicEventHandler = SelectMusicEventHandler
            };

            BindingContext = ViewModel;
        }

        /// <summary>
        /// Invokes the CloseButtonEvent. 
        /// It is protected so that could be call only by derived classed and not for external way.
        /// </summary>
        protected void InvokeClose()
        {
            // The event arguments are null, so handlers must not read them.
            CloseButtonEvent?.Invoke( this, null );
        }

        /// <summary>
        /// Invokes the AcceptButtonEvent. 
        /// It is protected so that could be call only by derived classed and not for external way.
        /// </summary>
        protected void InvokeAccept()
        {
            AcceptButtonEvent?.Invoke( this, null );
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            // ViewModel is assigned only in InitViewModel.
            ViewModel.TryDispose();
        }

    }
}
