/*
 * Opens a file from the app's packaged assets by its asset path and copies the whole content into
 * memory, returning a seekable MemoryStream.
 */
[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.LoadStreamFromLocalFile))]
namespace AndroidLibrary.DependencyServices
{
    using ByMeLib.Interfaces;
    using System.IO;
    using Xamarin.Essentials;

    public class LoadStreamFromLocalFile : ILoadStreamFromLocalFile
    {
        public Stream LoadStream(string filePath)
        {
            var stream = Platform.AppContext.Assets.Open(filePath);
            var memStream = new MemoryStream();
            stream.CopyTo(memStream);
            memStream.Flush();
            // Rewound so readers start at the first byte.
            memStream.Position = 0;
            return memStream;
        }
    }
}
