/*
 * Platform services for launching other apps, optionally with an intent key and parameters. Also
 * covers database size, backup and swap, available memory, log upload, delayed app restart,
 * removing downloaded APKs and setting the NTP server.
 */
using ByMeLib.DataModel;

namespace ByMeLib.Interfaces
{
    public interface IApplicationLauncher
    {
        bool ApplicationAvailable(string package);
        void LaunchApp(string package);
        void LaunchApp(string package, string intentKey, string intentParams);
        long GetDbSize();
        double GetAvailableMemory();
        void TryToCreateDbBackup();
        void TryToSwapDb();
        void UploadLogs(string path);
        void RestartApp(int rebootTime);
        void DeleteApksFromDownload();
        NtpServer.NtpServerSetResponse SetNtpServer(string ipAddress);
    }
}
