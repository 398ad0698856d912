/*
 * Language data status strings: downloading or updated.
 */
namespace Comm.SmartDevice
{
    public readonly struct LanguageStatusValue
    {
        public const string Downloading = "downloading";
        public const string Updated = "updated";
    }
}
