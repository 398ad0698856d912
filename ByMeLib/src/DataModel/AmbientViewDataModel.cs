/*
 * Persists one ambient view per gateway and ambient id in Realm, with its image name, enabled flag
 * and a list of positioned elements; the primary key joins the gateway uuid and the ambient id.
 */
using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    public class AmbientViewDataModel : RealmObject
    {
        [PrimaryKey]
        public string PrimaryKey { get; set; }
        public int IdAmbient { get; set; }
        public string UuidGateway { get; set; }
        public string Image { get; set; }
        public bool IsAmbientViewEnabled { get; set; }
        public IList<AmbientViewElementModel> Elements { get; }
        public AmbientViewDataModel()
        {
        }
        public AmbientViewDataModel(string uuidGateway, int idAmbient, string imageName)
        {
            this.PrimaryKey = CreatePrimaryKey(uuidGateway, idAmbient);
            this.IdAmbient = idAmbient;
            this.UuidGateway = uuidGateway;
            this.Image = imageName;
        }
        public static string CreatePrimaryKey(string uuidGateway, int idAmbient)
        {
            // For uuid "g1" and id 3 this yields "AmbientView|g1|3".
            return "AmbientView|" + uuidGateway + "|" + idAmbient;
        }
    }
}
