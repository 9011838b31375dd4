using System;

namespace GARTARO.C1.Plugins.Common.Wcf
{
    /// <summary>
    /// One timeout per kind of call to a plugin's host process.
    /// </summary>
    public class Timeouts
    {
        public TimeSpan GetActionsTimeout { get; } = TimeSpan.FromSeconds(30);

        public TimeSpan GetTasksTimeout { get; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// A task may copy or process large files.
        /// </summary>
        public TimeSpan RunTaskTimeout { get; } = TimeSpan.FromHours(2);

        public TimeSpan GetSettingsTimeout { get; } = TimeSpan.FromSeconds(30);

        public TimeSpan UpdateSettingsTimeout { get; } = TimeSpan.FromSeconds(30);

        public TimeSpan VariantProcessingTimeout { get; } = TimeSpan.FromSeconds(30);
    }
}
