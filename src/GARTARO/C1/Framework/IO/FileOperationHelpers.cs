/*
 * Wraps zip extraction, folder moves and recursive folder deletion in Run, so an exception becomes
 * a failed Result with its message and a normal return becomes Result.Ok; GetDirectoryInfo instead
 * answers null for a folder that is absent.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace GARTARO.C1.Framework.IO
{
    /// <summary>
    /// File system operations whose failures come back as a <see cref="Result"/>.
    /// </summary>
    public class FileOperationHelpers : IFileService
    {
        public Result Extract(string argZipFile, string argTargetFolder)
        {
            return Run(() => ZipFile.ExtractToDirectory(argZipFile, argTargetFolder));
        }

        public DirectoryInfo GetDirectoryInfo(string argPath)
        {
            return Directory.Exists(argPath) ? new DirectoryInfo(argPath) : null;
        }

        public Result MoveDirectory(string argSource, string argTarget)
        {
            return Run(() => {
                // Only an IOException thrown while the source still exists and the target does not
                // is handled here; any other exception reaches Run.
                try
                {
                    Directory.Move(argSource, argTarget);
                }
                catch (IOException) when (Directory.Exists(argSource) && !Directory.Exists(argTarget))
                {
                    // Directory.Move cannot cross file systems, so the folder is copied and then
                    // deleted.
                    CopyDirectory(new DirectoryInfo(argSource), argTarget);
                    // When copying throws, this delete is skipped, so the source is kept and Run
                    // reports the failure.
                    Directory.Delete(argSource, true);
                }
            });
        }

        public Result DeleteDirectory(string argPath)
        {
            return Run(() => Directory.Delete(argPath, true));
        }

        /// <summary>
        /// Rebuilds the tree depth-first, with the files of each level first and then each
        /// subfolder; CopyTo without overwrite throws if a target file already exists.
        /// </summary>
        private static void CopyDirectory(DirectoryInfo argSource, string argTarget)
        {
            Directory.CreateDirectory(argTarget);
            foreach (FileInfo file in argSource.GetFiles())
            {
                file.CopyTo(Path.Combine(argTarget, file.Name));
            }
            foreach (DirectoryInfo directory in argSource.GetDirectories())
            {
                CopyDirectory(directory, Path.Combine(argTarget, directory.Name));
            }
        }

        private static Result Run(Action argAction)
        {
            try
            {
                argAction();
                return Result.Ok();
            }
            catch (Exception ex)
            {
                return Result.Failed(ex.Message);
            }
        }
    }
}
