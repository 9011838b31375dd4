/*
 * Pairs a task identifier with the plugin action to run, plus optional settings that can be
 * assigned later.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public class PluginTask
    {
        public Guid Identifier { get; }

        [NotNull]
        public PluginAction PluginAction { get; }

        public IDictionary<string, object> Settings { get; set; }

        public PluginTask(Guid argIdentifier, PluginAction argPluginAction)
        {
            // A null action is rejected here; Settings has no such check and may stay null.
            PluginAction = argPluginAction ?? throw new ArgumentNullException(nameof(argPluginAction));
            Identifier = argIdentifier;
        }
    }
}
