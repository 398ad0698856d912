using System;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Realms;
using Widgets.CommonLandscapeView.Audio.Common;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Audio
{
    /// <summary>
    /// Browsing a music source's catalogue: the playlist, artist, album and track it reports,
    /// and the catalogue menu's previous/next category and element; accepting plays the choice.
    /// </summary>
    public class ChooseMusicPage : ByMeContentPage
    {
        private readonly string _sourceUid;
        private readonly Realm _realm;
        private readonly IDisposable _sourceSubscription;
        private readonly Label _catalogLabel = new Label { TextColor = Color.White };

        public ChooseMusicPage(string sourceUid)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _sourceUid = sourceUid;
            _realm = ByMeRealmProvider.GetRealm();
            var source = Queries.GetAudioByUid(_realm, sourceUid);
            _sourceSubscription = source.SubscribeForNotifications((s, c, e) => ShowCatalog(s.FirstOrDefault()));
            ShowCatalog(source.FirstOrDefault());

            var menu = new Grid();
            menu.Children.Add(MenuButton("<<", AudioCommandValues.PreviousCategory), 0, 0);
            menu.Children.Add(MenuButton("<", AudioCommandValues.PreviousElement), 1, 0);
            menu.Children.Add(MenuButton(">", AudioCommandValues.NextElement), 2, 0);
            menu.Children.Add(MenuButton(">>", AudioCommandValues.NextCategory), 3, 0);
            var content = new StackLayout();
            content.Children.Add(_catalogLabel);
            content.Children.Add(menu);

            Content = AudioPageLayout.Create(this, source.FirstOrDefault()?.Name, AppResources.PlaylistText, content,
                () => Send(AudioCommand.Cmd_Play, AudioCommandValues.Play));
        }

        /// <summary>
        /// The catalogue states the source reports, one line each, in playlist, artist, album,
        /// track order; states the source lacks are left out.
        /// </summary>
        public static string CatalogText(SystemFunctionData source) => string.Join(Environment.NewLine,
            new[] { AudioState.State_CatalogPlaylist, AudioState.State_CatalogArtist, AudioState.State_CatalogAlbum, AudioState.State_CatalogTrack }
                .Select(type => source?.States?.FirstOrDefault(s => s.Sfetype == type)?.Value)
                .Where(value => !string.IsNullOrEmpty(value)));

        private void ShowCatalog(SystemFunctionData source)
        {
            var text = CatalogText(source);
            Device.BeginInvokeOnMainThread(() => _catalogLabel.Text = text);
        }

        private Button MenuButton(string text, string menuValue)
        {
            var button = new Button { Text = text };
            button.Clicked += (s, e) => Send(AudioCommand.Cmd_CatalogMenu, menuValue);
            return button;
        }

        private void Send(string command, string value) =>
            CommonCommandAudio.ExecuteCommandActionButton(Queries.GetAudioByUid(_realm, _sourceUid).FirstOrDefault(), command, value);

        public override void Dispose()
        {
            _sourceSubscription.TryDispose();
            _realm.TryDispose();
        }
    }
}
