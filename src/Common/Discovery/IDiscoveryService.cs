namespace GARTARO.C1.Plugins.Common.Discovery
{
    public interface IDiscoveryService
    {
        /// <summary>
        /// Reads the metadata of the plugin in the folder.
        /// </summary>
        GetMetaDataResult GetPathMetaData(string argFolder);
    }
}
