namespace ProjectForm.Model.Updater
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Model.Tools;
    using RSF.core.updater;
    using XMLParser;

    internal class LiveUpdate
    {
        public static readonly string RETSCREEN_XML_WEB_ADDRESS = "http://updates.example/download.php/bn/893/0/retscreen.rsr";
        public static readonly string RETSCREEN_XML_LOCAL_NAME = "retscreen.rsr";
        public static readonly string UPDATE_FILES_PROCNAME = "RETScreenFC.exe";
        
        /// <summary>
        /// Return a value indicating if a new version of RETScreen is available
        /// from the RETScreen Official Website.
        /// </summary>
        /// <returns>True if a new version is available.</returns>
        public static bool IsUpdateAvailable()
        {
            bool isUpdateAvailable = false;
            if (!IsUpdateWaitingForReopening() && InternetConnectivity.IsConnectedToInternet())
            {
                try
                {
                    string newTempDownloadFilePath = Path.GetTempPath() + GetRandomFileName() + ".rsr";
                    FileDownloader theFileDownloader = new FileDownloader();
                    // Download the new file
                    theFileDownloader.Download(RETSCREEN_XML_WEB_ADDRESS, newTempDownloadFilePath, null);

                    // Old file information
                    string oldRetscreenRSR = Path.GetFullPath((string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath)) + RETSCREEN_XML_LOCAL_NAME;

                    if (File.Exists(newTempDownloadFilePath) && File.Exists(oldRetscreenRSR))
                    {
                        XMLFileParser newRSR = new XMLFileParser(newTempDownloadFilePath);
                        XMLFileParser oldRSR = new XMLFileParser(oldRetscreenRSR);

                        if (newRSR.GetXMLVersionNo() > oldRSR.GetXMLVersionNo())
                        {
                            isUpdateAvailable = true;
                        }
                    }
                    // The downloaded copy has been read; each check makes a new one.
                    File.Delete(newTempDownloadFilePath);
                }
                catch (Exception)
                {
                    // Don't do anything here.
                }
            }
            return isUpdateAvailable;
        }


        public static bool IsUpdateWaitingForReopening()
        {
            bool isUpdateWaitingForReopening = false;
            object isInstallUpdateObj = Registry.GetValue(RETScreenRegKey.MachineInstallUpdate.getRegistryPath(), RETScreenRegKey.MachineInstallUpdate.ToString(), null);
            try
            {
                if (isInstallUpdateObj != null)
                {
                    if (isInstallUpdateObj.GetType() == typeof(System.Int32))
                    {
                        if ((System.Int32)isInstallUpdateObj == 1)
                        {
                            isUpdateWaitingForReopening = true;
                        }
                    }
                    else if (isInstallUpdateObj.GetType() == typeof(System.String))
                    {
                        if (((System.String)isInstallUpdateObj).Equals("1"))
                        {
                            isUpdateWaitingForReopening = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing     
            }
            return isUpdateWaitingForReopening;
        }

        /// <summary>
        /// Instead of refering to the Path.GetTemp() method, we create our own
        /// random file name to avoid having already existing files.
        /// </summary>
        private static string GetRandomFileName()
        {
            string randomFileName = Path.GetRandomFileName();
            return randomFileName.Substring(0, randomFileName.Length - 4);
        }

        /// <summary>
        /// This method will launch the process RETScreenFC.exe with new parameters in order to
        /// finish the new installation of RETScreen.
        /// </summary>
        public static bool FinishUpdate()
        {
            bool isUpdateFinished = false;
            object updateDirValue = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallUpdateDir);
            object newXmlValue = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallNewXml);
            object oldXmlValue = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallOldXml);
            // ReadRSKey gives "" for a value that is not set.
            if (updateDirValue != null && newXmlValue != null && oldXmlValue != null && !updateDirValue.Equals("") && !newXmlValue.Equals("") && !oldXmlValue.Equals(""))
            {
                string newPath = (string)updateDirValue;
                string oldPath = Path.GetFullPath((string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallPath));
                string newXml = (string)newXmlValue;
                string oldXml = (string)oldXmlValue;
                string retscreenPath = Path.GetFullPath((string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath));
                // Finish update for RETScreen User Files 
                Process pros = new Process();
                string arguments = string.Format("\"{0} \" \"{1} \" \"{2}\" \"{3}\"",
                 new object[] { newPath, oldPath, newXml, oldXml });
                pros.StartInfo.FileName = retscreenPath + UPDATE_FILES_PROCNAME;
                pros.StartInfo.Arguments = arguments;
                pros.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                pros.Start();
                isUpdateFinished = true;
            }
            else
            {
                throw new Exception("Error while Updating. One of the Registry key is not set.");
            }
            return isUpdateFinished;
        }
    }
}
