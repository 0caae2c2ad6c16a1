/*
 * Keeps the saved list view layouts of the project window in the user's application data, written
 * and read with the binary serializer the [Serializable] settings classes are made for.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ProjectForm.Model.Tools;
using SaveListView;

namespace ProjectForm.Model.Settings
{
    public class SettingsManager
    {
        private const string STR_SETTINGS_FILE_NAME = "ListViewSettings.dat";

        private static SettingsManager theSettingsManager;

        private SettingsManager()
        {
        }

        public static SettingsManager getInstance()
        {
            if (theSettingsManager == null)
            {
                theSettingsManager = new SettingsManager();
            }
            return theSettingsManager;
        }

        private string getSettingsPath()
        {
            return FileTool.getAppDataPath() + STR_SETTINGS_FILE_NAME;
        }

        /// <summary>
        /// The saved settings, or new empty ones when none were saved or the file can't be read.
        /// </summary>
        public MultiListViewSettings getSettings()
        {
            MultiListViewSettings settings = null;
            try
            {
                using (FileStream stream = File.OpenRead(getSettingsPath()))
                {
                    settings = (MultiListViewSettings)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception)
            {
                settings = new MultiListViewSettings();
            }
            return settings;
        }

        /// <summary>
        /// True when the settings were written.
        /// </summary>
        public bool saveSettings(MultiListViewSettings settings)
        {
            bool isSaved = false;
            try
            {
                FileTool.checkAppDataPath();
                using (FileStream stream = File.Create(getSettingsPath()))
                {
                    new BinaryFormatter().Serialize(stream, settings);
                }
                isSaved = true;
            }
            catch (Exception)
            {
                isSaved = false;
            }
            return isSaved;
        }
    }
}
