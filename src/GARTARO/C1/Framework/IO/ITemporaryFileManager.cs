namespace GARTARO.C1.Framework.IO
{
    /// <summary>
    /// Handed in by the host application.
    /// </summary>
    public interface ITemporaryFileManager
    {
        /// <summary>
        /// A new folder for temporary files.
        /// </summary>
        string GetTempSubDirectory();
    }
}
