using System.IO;

namespace GARTARO.C1.Framework
{
    public interface IFileService
    {
        /// <summary>
        /// Extracts a zip file into a folder.
        /// </summary>
        Result Extract(string argZipFile, string argTargetFolder);

        /// <summary>
        /// Null when the folder does not exist.
        /// </summary>
        DirectoryInfo GetDirectoryInfo(string argPath);

        Result MoveDirectory(string argSource, string argTarget);

        /// <summary>
        /// Deletes the folder with everything in it.
        /// </summary>
        Result DeleteDirectory(string argPath);
    }
}
