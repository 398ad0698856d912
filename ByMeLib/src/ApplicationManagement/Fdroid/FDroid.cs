/*
 * Fetches the app list from a remote repository through a MetadataReader and keeps the latest
 * result in a static field, which each call replaces.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ByMeLib.ApplicationManagement.Fdroid
{
    public static class FDroid
    {
        static List<RemoteAppInfo> _appsLoadedFromRepo = new List<RemoteAppInfo>();

        public static async Task<List<RemoteAppInfo>> GetListFromRemoteRepoAsync()
        {
            MetadataReader metadataReader = new MetadataReader();
            _appsLoadedFromRepo = await metadataReader.GetAppsAsync().ConfigureAwait(true);

            return _appsLoadedFromRepo;
        }
    }
}
