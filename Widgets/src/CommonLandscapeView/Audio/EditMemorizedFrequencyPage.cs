using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.Audio;
using Widgets.CommonLandscapeView.Audio.Common;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Audio
{
    /// <summary>
    /// The names of the FM radio's eight memorised frequencies, one entry each, read from the
    /// radio's names state; accepting sends them back whole.
    /// </summary>
    public class EditMemorizedFrequencyPage : ByMeContentPage
    {
        private readonly string _radioUid;
        private readonly List<Entry> _entries;

        public EditMemorizedFrequencyPage(string radioUid)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _radioUid = radioUid;
            var realm = ByMeRealmProvider.GetRealm();
            var radio = CommonCommandAudio.GetAudioSf(realm, radioUid);
            var title = radio?.Name;
            var json = radio?.States?.FirstOrDefault(s => s.Sfetype == AudioState.State_MemFrequencyNames)?.Value;
            realm.TryDispose();

            _entries = GetNames(string.IsNullOrEmpty(json) ? new FrequencyList() : FrequencyList.Parse(json))
                .Select(name => new Entry { Text = name, TextColor = Color.White })
                .ToList();
            var list = new StackLayout();
            _entries.ForEach(list.Children.Add);

            Content = AudioPageLayout.Create(this, title, null, new ScrollView { Content = list }, Accept);
        }

        /// <summary>
        /// The eight names in memory order.
        /// </summary>
        public static string[] GetNames(FrequencyList list) => new[]
        {
            list.Frequence1Name, list.Frequence2Name, list.Frequence3Name, list.Frequence4Name,
            list.Frequence5Name, list.Frequence6Name, list.Frequence7Name, list.Frequence8Name
        };

        /// <summary>
        /// The list of the eight names given in memory order.
        /// </summary>
        public static FrequencyList ToFrequencyList(IReadOnlyList<string> names) => new FrequencyList
        {
            Frequence1Name = names[0], Frequence2Name = names[1], Frequence3Name = names[2], Frequence4Name = names[3],
            Frequence5Name = names[4], Frequence6Name = names[5], Frequence7Name = names[6], Frequence8Name = names[7]
        };

        private void Accept()
        {
            var realm = ByMeRealmProvider.GetRealm();
            CommonCommandAudio.ExecuteCommandActionButton(CommonCommandAudio.GetAudioSf(realm, _radioUid),
                AudioCommand.Cmd_MemFrequencyNames, ToFrequencyList(_entries.Select(e => e.Text).ToList()).Serialize());
            realm.TryDispose();
        }
    }

    /// <summary>
    /// The portrait form of EditMemorizedFrequencyPage (the same entries stacked on a phone).
    /// </summary>
    public class EditMemorizedFrequencyPagePortrait : EditMemorizedFrequencyPage
    {
        public EditMemorizedFrequencyPagePortrait(string radioUid) : base(radioUid)
        {
        }
    }
}
