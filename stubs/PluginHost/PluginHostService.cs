// Stand-in for the product's plugin host process, for running and testing the library here.
// The service: a small "copy to folder" plugin whose answers are worked out from its input.

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Xml;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Common.Wcf.Settings;

namespace GARTARO.C1.PluginHostStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class PluginHostService : IPluginHostSettings, IPluginHostActionSettings, IPluginHostPublishing, IPluginHostEditing, IPluginHostOpenWith, IPluginHostVariantProcessing
    {
        private const string ADD_WATERMARK = "AddWatermark";
        private const string CAPTION = "Caption";
        private const string PASSWORD = "Password";
        private const string INFO = "Info";
        private const string RESET = "Reset";
        private const string TARGET_FOLDER = "TargetFolder";
        private const string COPY_ACTION = "copy";

        private const bool DEFAULT_ADD_WATERMARK = false;
        private const string DEFAULT_CAPTION = "Untitled";
        private const string DEFAULT_PASSWORD = "";

        private readonly object m_lock = new object();
        private readonly string m_pluginId;

        private bool m_addWatermark = DEFAULT_ADD_WATERMARK;
        private string m_caption = DEFAULT_CAPTION;
        private string m_password = DEFAULT_PASSWORD;

        /// <summary>
        /// The TargetFolder last stored per action identifier.
        /// </summary>
        private readonly Dictionary<string, string> m_targetFolders = new Dictionary<string, string>();

        public PluginHostService(string argPluginId)
        {
            m_pluginId = argPluginId;
        }

        #region Settings

        WcfResult<SettingsWcf> IPluginHostSettings.GetSettings()
        {
            lock (m_lock)
            {
                var elements = new List<ElementWcf>
                {
                    new BooleanItemWcf(new ItemDescriptionWcf(ADD_WATERMARK, "Add watermark", "Stamps a watermark on published files."), m_addWatermark),
                    new TextItemWcf(new ItemDescriptionWcf(CAPTION, "Caption", "The caption of published files."), m_caption),
                    new PasswordItemWcf(new ItemDescriptionWcf(PASSWORD, "Password", "The password of the target."), PasswordEncryptionHelper.Encrypt(m_password)),
                    new LabelItemWcf(new ItemDescriptionWcf(INFO, "Info", ""), $"Settings of plugin {m_pluginId}"),
                    new ButtonItemWcf(new ItemDescriptionWcf(RESET, "Reset", "Puts all settings back to their defaults.")),
                };
                var group = new ElementsGroupWcf(new ItemDescriptionWcf("General", "General", ""), elements);
                return WcfResult<SettingsWcf>.Success(new SettingsWcf(new List<ElementsGroupWcf> { group }));
            }
        }

        WcfResult<SettingsUpdateReturnTypeWcf> IPluginHostSettings.UpdateSettings(string key, object value)
        {
            lock (m_lock)
            {
                switch (key)
                {
                    case ADD_WATERMARK:
                        if (!(value is bool addWatermark))
                        {
                            return Rejected($"Setting '{key}' needs a bool, not {TypeName(value)}.");
                        }
                        m_addWatermark = addWatermark;
                        return Accepted();
                    case CAPTION:
                        if (!(value is string caption))
                        {
                            return Rejected($"Setting '{key}' needs a string, not {TypeName(value)}.");
                        }
                        m_caption = caption;
                        return Accepted();
                    case PASSWORD:
                        if (!(value is string encrypted))
                        {
                            return Rejected($"Setting '{key}' needs a string, not {TypeName(value)}.");
                        }
                        try
                        {
                            m_password = PasswordEncryptionHelper.Decrypt(encrypted);
                        }
                        catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
                        {
                            return Rejected($"Setting '{key}' is not an encrypted password: {e.Message}");
                        }
                        return Accepted();
                    default:
                        return Rejected($"Setting '{key}' is unknown or cannot be changed.");
                }
            }
        }

        WcfResult<SettingsReturnTypeWcf> IPluginHostSettings.HandleEvent(SettingsEventWcf settingsEvent, ItemWcf item)
        {
            if (settingsEvent == SettingsEventWcf.ButtonClick && item?.Description?.Id == RESET)
            {
                lock (m_lock)
                {
                    m_addWatermark = DEFAULT_ADD_WATERMARK;
                    m_caption = DEFAULT_CAPTION;
                    m_password = DEFAULT_PASSWORD;
                }
                return WcfResult<SettingsReturnTypeWcf>.Success(SettingsReturnTypeWcf.ReloadSettings);
            }
            return WcfResult<SettingsReturnTypeWcf>.Success(SettingsReturnTypeWcf.Rejected);
        }

        private static WcfResult<SettingsUpdateReturnTypeWcf> Accepted()
        {
            return WcfResult<SettingsUpdateReturnTypeWcf>.Success(new SettingsUpdateReturnTypeWcf(SettingsReturnTypeWcf.Accepted, ""));
        }

        private static WcfResult<SettingsUpdateReturnTypeWcf> Rejected(string argMessage)
        {
            return WcfResult<SettingsUpdateReturnTypeWcf>.Success(new SettingsUpdateReturnTypeWcf(SettingsReturnTypeWcf.Rejected, argMessage));
        }

        private static string TypeName(object argValue)
        {
            return argValue == null ? "null" : argValue.GetType().Name;
        }

        #endregion

        #region Action settings

        WcfResult<SettingsWcf> IPluginHostActionSettings.GetSettings(PluginActionWcf action, Dictionary<string, object> currentValues)
        {
            string targetFolder;
            if (currentValues != null && currentValues.TryGetValue(TARGET_FOLDER, out object current) && current is string currentFolder)
            {
                targetFolder = currentFolder;
            }
            else
            {
                lock (m_lock)
                {
                    targetFolder = m_targetFolders.TryGetValue(action?.Identifier ?? "", out string stored) ? stored : "";
                }
            }

            var elements = new List<ElementWcf>
            {
                new TextItemWcf(new ItemDescriptionWcf(TARGET_FOLDER, "Target folder", "The folder the files are copied to."), targetFolder),
            };
            var group = new ElementsGroupWcf(new ItemDescriptionWcf(action?.Identifier ?? "", action?.DisplayName ?? "", ""), elements);
            return WcfResult<SettingsWcf>.Success(new SettingsWcf(new List<ElementsGroupWcf> { group }));
        }

        WcfResult<bool> IPluginHostActionSettings.UpdateSettings(PluginActionWcf action, Dictionary<string, object> currentValues, string updatedKey, object updatedValue)
        {
            if (updatedKey != TARGET_FOLDER || !(updatedValue == null || updatedValue is string))
            {
                return WcfResult<bool>.Success(false);
            }
            lock (m_lock)
            {
                m_targetFolders[action?.Identifier ?? ""] = (string)updatedValue ?? "";
            }
            return WcfResult<bool>.Success(true);
        }

        WcfResult<ValidationResultWcf> IPluginHostActionSettings.ValidateSettings(PluginActionWcf action, Dictionary<string, object> settings)
        {
            var errors = new Dictionary<string, string>();
            object value = null;
            settings?.TryGetValue(TARGET_FOLDER, out value);
            string folder = value as string;
            if (string.IsNullOrEmpty(folder))
            {
                errors[TARGET_FOLDER] = "Target folder is empty.";
            }
            else if (!Directory.Exists(folder))
            {
                errors[TARGET_FOLDER] = $"Target folder '{folder}' does not exist.";
            }
            return WcfResult<ValidationResultWcf>.Success(new ValidationResultWcf(errors));
        }

        #endregion

        #region Publishing

        WcfResult<List<PluginActionWcf>> IPluginHostPublishing.GetPublishingActions(int filesAmount)
        {
            var actions = new List<PluginActionWcf>();
            if (filesAmount >= 1)
            {
                actions.Add(new PluginActionWcf("Copy to folder", COPY_ACTION, null));
            }
            return WcfResult<List<PluginActionWcf>>.Success(actions);
        }

        WcfResult<List<FileHandlingPluginTaskWcf>> IPluginHostPublishing.GetTasks(PluginActionWcf action, List<string> files)
        {
            if (action?.Identifier != COPY_ACTION)
            {
                return WcfResult<List<FileHandlingPluginTaskWcf>>.Failed($"Unknown publishing action '{action?.Identifier}'.");
            }
            return OneTaskPerFile(action, files);
        }

        WcfResult<PluginActionPublishResultWcf> IPluginHostPublishing.StartPublishTask(FileHandlingPluginTaskWcf task)
        {
            object value = null;
            task.Settings?.TryGetValue(TARGET_FOLDER, out value);
            string folder = value as string;
            if (string.IsNullOrEmpty(folder))
            {
                return WcfResult<PluginActionPublishResultWcf>.Failed("The target folder is not set.");
            }
            if (!Directory.Exists(folder))
            {
                return WcfResult<PluginActionPublishResultWcf>.Failed($"The target folder '{folder}' does not exist.");
            }
            string missing = FindMissingFile(task);
            if (missing != null)
            {
                return WcfResult<PluginActionPublishResultWcf>.Failed(missing);
            }

            var progress = OperationContext.Current.GetCallbackChannel<IPluginHostProgressHandler>();
            var written = new List<string>();
            int total = task.Files.Count;
            for (int i = 0; i < total; i++)
            {
                string file = task.Files[i];
                string name = Path.GetFileName(file);
                if (!progress.ReportProgress(task, i, total, $"Copying {name}"))
                {
                    return WcfResult<PluginActionPublishResultWcf>.Cancelled();
                }
                string target = Path.Combine(folder, name);
                File.Copy(file, target, true);
                written.Add(target);
                if (!progress.ReportProgress(task, i + 1, total, $"Copied {name}"))
                {
                    return WcfResult<PluginActionPublishResultWcf>.Cancelled();
                }
            }
            return WcfResult<PluginActionPublishResultWcf>.Success(new PluginActionPublishResultWcf(written, $"Copied {written.Count} file(s) to '{folder}'."));
        }

        #endregion

        #region Editing

        WcfResult<List<FileHandlingPluginTaskWcf>> IPluginHostEditing.GetTasks(PluginActionWcf action, List<string> files)
        {
            return OneTaskPerFile(action, files);
        }

        WcfResult<PluginActionEditResultWcf> IPluginHostEditing.StartEditTask(FileHandlingPluginTaskWcf task)
        {
            string missing = FindMissingFile(task);
            if (missing != null)
            {
                return WcfResult<PluginActionEditResultWcf>.Failed(missing);
            }

            string firstEdited = null;
            foreach (string file in task.Files)
            {
                string edited = Path.Combine(Path.GetDirectoryName(file) ?? "", Path.GetFileNameWithoutExtension(file) + "_edited" + Path.GetExtension(file));
                File.WriteAllBytes(edited, File.ReadAllBytes(file));
                firstEdited = firstEdited ?? edited;
            }
            return WcfResult<PluginActionEditResultWcf>.Success(new PluginActionEditResultWcf(firstEdited));
        }

        #endregion

        #region Open with

        WcfResult<List<FileHandlingPluginTaskWcf>> IPluginHostOpenWith.GetTasks(PluginActionWcf action, List<string> files)
        {
            return OneTaskPerFile(action, files);
        }

        WcfResult<PluginActionOpenWithResultWcf> IPluginHostOpenWith.StartOpenWithTask(FileHandlingPluginTaskWcf task)
        {
            string missing = FindMissingFile(task);
            if (missing != null)
            {
                return WcfResult<PluginActionOpenWithResultWcf>.Failed(missing);
            }
            return WcfResult<PluginActionOpenWithResultWcf>.Success(new PluginActionOpenWithResultWcf(task.Files[0]));
        }

        #endregion

        #region Variant processing

        WcfResult<string> IPluginHostVariantProcessing.GetProcessingSettingsXmlForAction(PluginActionWcf action)
        {
            // XmlWriter, not XElement: Mono's System.Xml.Linq is not among the packages installed.
            var text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("ProcessingSettings");
                writer.WriteAttributeString("action", action?.Identifier ?? "");
                writer.WriteAttributeString("name", action?.DisplayName ?? "");
                writer.WriteEndElement();
            }
            return WcfResult<string>.Success(text.ToString());
        }

        WcfResult<ProcessingSettingsVisibilityWcf> IPluginHostVariantProcessing.GetProcessingSettingsVisibilityForAction(PluginActionWcf action)
        {
            var visibility = action?.Identifier == COPY_ACTION ? ProcessingSettingsVisibilityWcf.ShowAll : ProcessingSettingsVisibilityWcf.None;
            return WcfResult<ProcessingSettingsVisibilityWcf>.Success(visibility);
        }

        #endregion

        private static WcfResult<List<FileHandlingPluginTaskWcf>> OneTaskPerFile(PluginActionWcf argAction, List<string> argFiles)
        {
            var tasks = new List<FileHandlingPluginTaskWcf>();
            foreach (string file in argFiles ?? new List<string>())
            {
                tasks.Add(new FileHandlingPluginTaskWcf(Guid.NewGuid(), argAction, new List<string> { file }));
            }
            return WcfResult<List<FileHandlingPluginTaskWcf>>.Success(tasks);
        }

        /// <returns>Why the task's files cannot be worked on, or null when they all exist.</returns>
        private static string FindMissingFile(FileHandlingPluginTaskWcf argTask)
        {
            if (argTask.Files == null || argTask.Files.Count == 0)
            {
                return "The task has no files.";
            }
            foreach (string file in argTask.Files)
            {
                if (!File.Exists(file))
                {
                    return $"The file '{file}' does not exist.";
                }
            }
            return null;
        }
    }
}
