using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Common.Discovery
{
    public class GetMetaDataResult
    {
        /// <summary>
        /// Null when the folder holds no readable manifest.
        /// </summary>
        [CanBeNull]
        public PluginMetaData MetaData { get; }

        public GetMetaDataResult([CanBeNull] PluginMetaData argMetaData)
        {
            MetaData = argMetaData;
        }
    }
}
