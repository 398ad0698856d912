/*
 * Opens a stream over a local file given its path.
 */
using System.IO;

namespace ByMeLib.Interfaces
{
    public interface ILoadStreamFromLocalFile
    {
        Stream LoadStream(string filePath);
    }
}
