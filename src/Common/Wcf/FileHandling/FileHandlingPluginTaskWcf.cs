/*
 * Carries one task of a plugin action across the WCF boundary in both directions: GetTasks returns
 * such tasks, and the Start calls and the progress callback take one back. The constructor fixes
 * the id, action and files. Settings and environment start empty, and SetSettings and
 * SetEnvironment replace each dictionary as a whole.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    /// <summary>
    /// One task of an action: the files it works on, the action's settings and the environment.
    /// </summary>
    [DataContract]
    [KnownType(typeof(List<string>))]
    public class FileHandlingPluginTaskWcf
    {
        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public PluginActionWcf Action { get; private set; }

        [DataMember]
        public List<string> Files { get; private set; }

        [DataMember]
        public Dictionary<string, object> Settings { get; private set; }

        [DataMember]
        public Dictionary<PluginTaskEnvironmentKeyWcf, string> Environment { get; private set; }

        public FileHandlingPluginTaskWcf(Guid argId, PluginActionWcf argAction, List<string> argFiles)
        {
            Id = argId;
            Action = argAction;
            Files = argFiles;
            // Empty rather than null, so a task sent without either set call still carries both
            // dictionaries.
            Settings = new Dictionary<string, object>();
            Environment = new Dictionary<PluginTaskEnvironmentKeyWcf, string>();
        }

        public void SetSettings(Dictionary<string, object> argSettings)
        {
            Settings = argSettings;
        }

        public void SetEnvironment(Dictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment)
        {
            Environment = argEnvironment;
        }
    }
}
