/*
 * Carries the Idsf that RequestBuilder.DeleteScene copies from its idsfScene input.
 */
namespace Comm.IPConnector.RequestArgs {
    public class DeleteSceneArgs : ArgItem {
        public int Idsf { get; set; }
    }
}
