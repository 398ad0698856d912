using Comm.IPConnector.ResponseResult;
using Realms;

namespace ByMeLib.DataModel
{
    public sealed partial class DataManager
    {
        /// <summary>Enterprise mode: scenes the gateway stops listing are flagged invalidated, not kept as valid.</summary>
        public static bool IaEnterprise { get; set; }

        public void AddOffer(OfferResult offer, string source, Realm realm, OfferResult parent)
        {
            realm.Write(() => realm.Add(new OfferData
            {
                Uid = $"{source}/{offer.Id}",
                Name = offer.Name,
                Source = source,
                ParentUid = parent == null ? null : $"{source}/{parent.Id}",
            }, update: true));
        }

        public void AddScene(SceneryResult scenery, Realm realm)
        {
            realm.Write(() => realm.Add(new Scene { Uid = scenery.Idsce, Name = scenery.Name }, update: true));
        }
    }
}
