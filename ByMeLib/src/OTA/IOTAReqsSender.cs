/*
 * Sends over-the-air update requests: polling, configuration, download, verification,
 * installation, deleting all updates and stopping the download service.
 */
namespace ByMeLib.OTA
{
    public interface IOTAReqsSender
    {
        void ReqIfConfigSent();
        void Poll();
        void DownloadOta(string href, string fname);
        void SendConfig();
        void InstallOTA(string path);
        void VerifyOTA(string verifyOTAPath);
        void DeleteAllOTAs();
		void StopDownloadService();
    }
}
