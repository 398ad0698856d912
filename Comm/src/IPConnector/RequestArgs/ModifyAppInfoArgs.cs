/*
 * Filled by RequestBuilder.ModifyAppInfo with the app id, ambient id, name and language,
 * unchanged.
 */
namespace Comm.IPConnector.RequestArgs 
{
    public class ModifyAppInfoArgs : ArgItem {
        public int AppId { get; set; }
        public int IdAmbient { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
    }
}
