/*
 * Options for a file or folder picker setting: file or folder selection, single or multiple
 * selection, the file types offered, a starting directory and a placeholder text. The constructor
 * sets each value once and stores it as given, without checks, so null lists or strings travel
 * unchanged.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class FileItemPropertiesWcf
    {
        [DataMember]
        public bool IsFolderSelector { get; private set; }

        [DataMember]
        public bool AllowsMultipleSelections { get; private set; }

        [DataMember]
        public List<string> AllowedFileTypes { get; private set; }

        [DataMember]
        public string InitialDirectory { get; private set; }

        [DataMember]
        public string Placeholder { get; private set; }

        public FileItemPropertiesWcf(bool argIsFolderSelector, bool argAllowsMultipleSelections, List<string> argAllowedFileTypes, string argInitialDirectory, string argPlaceholder)
        {
            IsFolderSelector = argIsFolderSelector;
            AllowsMultipleSelections = argAllowsMultipleSelections;
            AllowedFileTypes = argAllowedFileTypes;
            InitialDirectory = argInitialDirectory;
            Placeholder = argPlaceholder;
        }
    }
}
