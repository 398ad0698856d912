/*
 * Shows a full-screen list of the available audio sources for one audio zone and preselects the
 * source the zone reports as current. On accept, it sends the chosen source id through the zone's
 * current-source command. The page keeps its Realm open for its whole lifetime and disposes of it
 * in both the close handler and the accept handler before removing itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Common;
using Widgets.CustomListView;
using Widgets.OptionsListTemplate;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Audio {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectSourcePage : ByMeContentPage {
		private readonly SystemFunctionData _audioZoneData;
		/// <summary>
		/// Held open from construction until close or accept runs, because accept reads the zone's
		/// commands and gateway uid from data loaded through it.
		/// </summary>
		private readonly Realms.Realm _realm;

		public SelectSourcePage(string uidAudioZone = null) {
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			_realm = ByMeRealmProvider.GetRealm();
			// A null or unknown uid leaves _audioZoneData null: sources are still listed, but
			// currentAudioSource stays null and accept sends nothing.
			_audioZoneData = Queries.GetAudioZoneByUid (_realm, uidAudioZone).FirstOrDefault();
			var currentAudioSource = _audioZoneData?.States?.FirstOrDefault(state => ("SFE_State_CurrentSource".Equals(state.Sfetype)))?.Value;
			var al = Queries.GetAvailableAudioSources(_realm);
			SetTemplate(al, currentAudioSource);
		}
		void SetTemplate(IEnumerable<SystemFunctionData> audioSources, string currentAudioSource)
		{
			Template.Title = new List<(string str, Color c)> { (AppResources.SelectSource, Color.White) };
			Template.CloseCommand = new Command(() => {
				_realm.TryDispose();
				Navigation.RemovePage (this);
			});

			// A command is sent only when the selection is an AudioSourceControl and the zone has
			// a current-source command; in every case the Realm is disposed and the page removed
			// afterwards.
			Template.AcceptCommand = new Command(()=>{
				Utils.IsMethodOnMainThread (Utils.GetCurrentMethod ());
					AudioSourceControl asc = this.Template.ItemSelected as AudioSourceControl;
					if(asc != null){
						var cmd = _audioZoneData?.Commands.FirstOrDefault(command => ("SFE_Cmd_CurrentSource".Equals(command.Sfetype)));
						 if (cmd != null) {
							ConnectionSetupService.Instance.SendCommand(asc.Id, cmd, _audioZoneData?.GatewayUid, null, true);
						 }
					}
					_realm.TryDispose();
					Navigation.RemovePage (this);

			});
			InitList(audioSources, currentAudioSource);
		}
		void InitList(IEnumerable<SystemFunctionData> audioSources, string currentAudioSource)
		{
			var col = new ObservableCollection<IItemControl>();
			IItemControl toBeSelected = null;
			foreach (var audioSource in audioSources)
			{
				string sourceId = audioSource.States.FirstOrDefault(state => ("SFE_State_SourceId".Equals(state.Sfetype)))
					?.Value;
				AudioSourceControl item = new AudioSourceControl(audioSource, sourceId);
				col.Add(item);
				// This is string equality, so a source lacking a SourceId state matches when the
				// zone reports no current source; if several sources match, the last one wins.
				if (sourceId == currentAudioSource)
				{
					toBeSelected = item;
				}
			}
			// Stays null when no source matched, leaving the list without a selection.
			Template.ItemSelected = toBeSelected;
			Template.CollectionList = col;
		}
		protected override void OnAppearing()
        {
            Template.OnAppearing();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            Template.OnDisappearing();
            base.OnDisappearing();
        }
	}
}
