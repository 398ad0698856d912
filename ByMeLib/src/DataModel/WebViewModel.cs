using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// A web page the user added to the home, shown in a web view.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class WebViewModel : RealmObject, ISystemFunction
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        [Preserve]
        public WebViewModel() { }

        public WebViewModel(WebViewModel model)
        {
            Uid = model.Uid;
            Name = model.Name;
            Url = model.Url;
        }

        [Ignored]
        public bool PopForwardLevel => false;

        public Constants.ItemsCategory Category => Constants.ItemsCategory.WebViewIcon;

        public string Id => Uid;

        public string GatewayUid => null;

        public string SubCategory => null;

        public IList<ActionCommand> Commands => new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public int CompareTo(ISystemFunction other) => Uid == other.Uid ? 0 : -1;
    }
}
