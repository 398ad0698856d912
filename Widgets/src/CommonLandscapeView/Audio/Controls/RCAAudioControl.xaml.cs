/*
 * Shows the Aux source label and the transport buttons for one audio system function, chosen by
 * its uid. The constructor opens a Realm, loads that function, subscribes to changes in the audio
 * collection filtered by the same uid, and wires each button to a named command. Both the Realm
 * change callback and the initial setup read the SFE_State_Aux state element into the label. They
 * fall back to an empty string when the function, its states or that element are missing. Dispose
 * releases the subscription and then the Realm.
 */
using System;
using System.Collections.Generic;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.DataModel;
using Realms;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.CommonLandscapeView.Audio.Common;

namespace Widgets.CommonLandscapeView.Audio.Controls
{
    public partial class RCAAudioControl : AudioControl
    {
        #region CONST PROPERTIES
        private IDisposable _rcaSubscription;
        #endregion

        #region PROPRIETA BINDABILI

        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(DockingStationAudioControl), ByMeLib.Constants.UIMeasure.SmallFontSize_Default, BindingMode.OneWay);
        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }

        /// <summary>
        /// Backed directly by the label's text rather than by a bindable property, so it can only
        /// be used after InitializeComponent has created lblSourceCount.
        /// </summary>
        public string CurrentSourceAux
        {
            get { return lblSourceCount.Text; }
            set { lblSourceCount.Text = value; }
        }

        #endregion

        #region PROPRIETA

        public Realm RealmInstance { get; set; }

        public string Uid { get; set; }

        public SystemFunctionData AudioSF { get; set; }

        private Dictionary<int, Tuple<int, int>> Positioning = new Dictionary<int, Tuple<int, int>>()
        {
            { 1, new Tuple<int, int>(0, 0) },
            { 2, new Tuple<int, int>(0, 1) },
            { 3, new Tuple<int, int>(0, 2) },
            { 4, new Tuple<int, int>(1, 0) },
            { 5, new Tuple<int, int>(1, 1) },
            { 6, new Tuple<int, int>(1, 2) },
            { 7, new Tuple<int, int>(2, 0) },
            { 8, new Tuple<int, int>(2, 1) },
            { 9, new Tuple<int, int>(2, 2) }
        };

        #endregion

        #region CONTRUCTOR
        public RCAAudioControl(string audioUid)
        {
            // Must run first, because the later steps write to lblSourceCount and assign the
            // button handlers, and those exist only once the XAML is loaded.
            InitializeComponent();
            Uid = audioUid;
            RealmInstance = ByMeRealmProvider.GetRealm();
            AudioSF = CommonCommandAudio.GetAudioSf(RealmInstance, Uid);
            _rcaSubscription = RealmInstance.GetAudio().Where(sf => sf.Uid == Uid)
                                                   .SubscribeForNotifications(RCACallback);
            InizializeCommandsAndLabels();
        }
        #endregion//Constructor

        public override void Dispose()
        {
            // The subscription is released before the Realm it was opened on.
            _rcaSubscription.TryDispose();
            RealmInstance.TryDispose();
        }

        #region REALM METHODS

        private void RCACallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // When a notification reports an error, the label keeps its last value.
            if (error != null) return;

            // The label is refreshed only when some item in the filtered collection has subtype
            // SS_Audio_RCA; any other change is ignored.
            if (sender.Any(x => x.Sstype == "SS_Audio_RCA"))
            {
                CurrentSourceAux = AudioSF?.States?.FirstOrDefault(c => "SFE_State_Aux".Equals(c.Sfetype))?.Value ?? "";
            }
        }
        #endregion


        #region VOID AND FUNCTIONS
        
        public void InizializeCommandsAndLabels()
        {
            CurrentSourceAux = AudioSF?.States?.FirstOrDefault(c => "SFE_State_Aux".Equals(c.Sfetype))?.Value ?? "";

            // Handlers are assigned with = rather than added, so calling this method again
            // replaces them instead of stacking duplicates. Each lambda reads AudioSF at click
            // time, not when it is assigned.
            PrevButton.Clicked = (sender, e) =>
                CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_SkipBackward", "SkipBackward");

            PauseButton.Clicked = (sender, e) =>
              CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_Pause", "Pause");

            NextButton.Clicked = (sender, e) =>
                CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_SkipForward", "SkipForward");

            PlayButton.Clicked = (sender, e) =>
              CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_Play", "Play");

            StopButton.Clicked = (sender, e) =>
              CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_Stop", "Stop");

            NextSourceButton.Clicked = (sender, e) =>
              CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_SkipForwardAux", "SkipAuxForward");

            PrevSourceButton.Clicked = (sender, e) =>
             CommonCommandAudio.ExecuteCommandActionButton(AudioSF, "SFE_Cmd_SkipBackwardAux", "SkipAuxBackward");
        }

        #endregion//Void And Function
    }
}
