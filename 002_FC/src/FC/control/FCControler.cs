/*
 * Carries out an update from start to finish: it closes the main application, applies the files
 * listed in the new XML file, writes that file's registry values, replaces the local XML file, and
 * restarts the application on exit. The constructor builds the wait form and both XML parsers only
 * when all four arguments are set. Run then starts UpdateFiles on a pool thread while the Windows
 * Forms message loop runs on the calling thread. File changes go through the shared
 * CommandManager, so a failure in a later step can roll back earlier ones, and its status events
 * drive the progress shown on the wait form.
 */
using System;
using System.Collections.Generic;
using FC.model;
using System.Windows.Forms;
using System.IO;
using XMLParser;
using FC.model.language;
using FC.model.commands;
using FC.model.commands.command;
using FC.ui;
using System.Diagnostics;
using FC.model.io;
using FC.model.IO;
using System.Threading;
using System.Runtime.InteropServices;
using FC.model.registry;

namespace FC.control
{
    public class FCControler
    {
        /// <summary>
        /// Used both to find running copies of the main application and to build the name of the
        /// executable restarted on exit.
        /// </summary>
        private static readonly string RETSCREEN_PROCESS_NAME = "RETScreen";
        /// <summary>
        /// CopyTheFiles copies only AddUpdate entries with this priority; entries with any other
        /// priority are skipped.
        /// </summary>
        public static readonly int POSTUPDATE_PRIORITY = 2;
        private WaitForm theWaitForm = null;
        private XMLFileParser theLocalXMLFile = null;
        private XMLFileParser theNewXMLFile = null;

        /// <summary>
        /// These two calls let the updater ask the main application to close through a registered
        /// window message.
        /// </summary>
        [DllImport("User32.Dll")]
        public static extern IntPtr PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        private string theInputDirectory = "";
        private string theOutputDirectory = "";
        /// <summary>
        /// Obtained from CommandManager.GetInstance, which UpdateRegistry also calls.
        /// </summary>
        private CommandManager theCommandManager = CommandManager.GetInstance();

        /// <summary>
        /// When any argument is empty, only an error box is shown; the directories stay empty, so
        /// Run does nothing.
        /// </summary>
        public FCControler(Arguments args)
        {
            
            if(args.InputDirectory.Length>0 && args.OutputDirectory.Length>0 &&
                args.LocalXMLFile.Length > 0 && args.NewXMLFile.Length > 0)
            {
                theWaitForm = new WaitForm();
                theWaitForm.Show();
                AddEventsHandlers();

                theInputDirectory = args.InputDirectory;
                theOutputDirectory = args.OutputDirectory;
                theNewXMLFile = new XMLFileParser(args.NewXMLFile);
                theLocalXMLFile = new XMLFileParser(args.LocalXMLFile);
            }
            else
            {
                MessageBox.Show("Missing arguments. Ensure the updater was called from the main application.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        

        private void AddEventsHandlers()
        {
            theWaitForm.GetOkButton().Click += new EventHandler(OnOKButtonClick);
            // Because the restart hangs on ApplicationExit, the main application is restarted
            // whenever the message loop ends, whether the update succeeded or failed.
            Application.ApplicationExit += new EventHandler(OnApplicationExit);
            theCommandManager.StatusChanged += new UpdateProgressHandler(CommandManager_StatusChanged);
            
        }

        /// <summary>
        /// Every event sets the progress bar and the action text; only the Updating and RollBack
        /// states replace the status line.
        /// </summary>
        private void CommandManager_StatusChanged(object sender, UpdateEventArgs e)
        {
            if (e.GetStatus() == UpdateEventArgs.Status.Updating)
            {
                theWaitForm.SetStatusText(Languages.CurrentLanguage.UpdatingWord);
            }
            else if (e.GetStatus() == UpdateEventArgs.Status.RollBack)
            {
                theWaitForm.SetStatusText(Languages.CurrentLanguage.RollBackWord);
            }
            
            theWaitForm.SetProgressBarValue(e.GetTotalPercentDone());
            theWaitForm.SetActionText(e.GetStateMsg());
        }

        private void OnOKButtonClick(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }
        
        /// <summary>
        /// Skips the restart when the last command stored in the registry is -u. Otherwise it
        /// starts the executable found at the install path read from the registry, passing that
        /// same command to it. Any failure is rethrown as a general Exception.
        /// </summary>
        private void OnApplicationExit(object sender, EventArgs e)
        {
            theWaitForm.Close();
            try
            {
                if (RSRegistry.readText(RSRegistryKey.UserLastCmd) != "-u")
                {
                    String runFile = RSDirectory.CheckPath(RSRegistry.readText(RSRegistryKey.MachineInstallProgramPath)) + RETSCREEN_PROCESS_NAME + ".exe";
                    ProcessManager.StartProcess(runFile, RSRegistry.readText(RSRegistryKey.UserLastCmd));
                }
            }
            catch (Exception)
            {
                throw new Exception("Can't restart RETSCreen.exe");
            }
        }

        /// <summary>
        /// Queues one command for each entry that the local XML file says must update, then
        /// executes them all together. Each target path is the output directory plus the relative
        /// install path plus the file name, and it must lie inside the output directory, so an
        /// entry like ..\..\x.dll is rejected. Remove entries whose file is already gone are
        /// skipped. If a directory or the new XML file is missing, this throws an error naming the
        /// first missing item.
        /// </summary>
        private void CopyTheFiles()
        {
            if (Directory.Exists(theInputDirectory) && Directory.Exists(this.theOutputDirectory) &&
                File.Exists(theNewXMLFile.GetFullName()))
            {
                foreach (XMLParser.fileInfo.RSFileInfo theFileInfo in this.theNewXMLFile.GetRSInfoList())
                {
                    if (theLocalXMLFile.MustUpdate(theFileInfo) || theFileInfo.GetAction().Equals(XMLParser.xmlFrame.item.Action.Remove))
                    {
                        FileInfo oldFile = new FileInfo(this.theOutputDirectory + "\\" + theFileInfo.GetRelativeInstallPath() + theFileInfo.GetFileName());
                        if (!IsInsideDirectory(this.theOutputDirectory, oldFile.FullName))
                            throw new IOException("File path is outside the install directory : " + oldFile.FullName);
                        if (theFileInfo.GetAction().Equals(XMLParser.xmlFrame.item.Action.AddUpdate))
                        {
                            // The source file must exist in the input directory; otherwise the
                            // whole update stops.
                            if (theFileInfo.GetPriority().Equals(POSTUPDATE_PRIORITY))
                            {
                                String pathName = RSDirectory.CheckPath(this.theInputDirectory.Trim()) + theFileInfo.GetRelativeInstallPath() + theFileInfo.GetFileName();
                                if (!IsInsideDirectory(this.theInputDirectory.Trim(), pathName))
                                    throw new IOException("File path is outside the update directory : " + pathName);
                                if (File.Exists(pathName))
                                {
                                    Copy copy = new Copy(new FileInfo(pathName), oldFile);
                                    this.theCommandManager.Add(copy);
                                }
                                else
                                    throw new FileNotFoundException("Can't find new file that must be updated : " + pathName);
                            }
                        }
                        else if (theFileInfo.GetAction().Equals(XMLParser.xmlFrame.item.Action.Remove))
                        {
                            if (oldFile.Exists)
                            {
                                Delete theDelete = new Delete(oldFile);
                                this.theCommandManager.Add(theDelete);
                            }
                        }
                    }
                }
                // Runs only after every entry has been checked, so a bad path or a missing source
                // throws before any file is touched.
                theCommandManager.ExecuteAll();
            }
            else if (!Directory.Exists(theInputDirectory))
                throw new DirectoryNotFoundException("Can't find the directory that contain the updated files : " + theInputDirectory);
            else if (!Directory.Exists(this.theOutputDirectory))
                throw new DirectoryNotFoundException("Can't find the directory that contain the files to be updated : " + this.theOutputDirectory);
            else if (!File.Exists(this.theNewXMLFile.GetFullName()))
                throw new FileNotFoundException("Can't find the new XML file : " + this.theNewXMLFile.GetFullName());
        }

        /// <summary>
        /// Resolves both paths to full form, which removes parts such as "..", and compares them
        /// without regard to case. The base gets exactly one trailing separator, so C:\App2\a.dll
        /// does not count as inside C:\App.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            string theBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(theBase, StringComparison.OrdinalIgnoreCase);
        }

        public void Run()
        {
            if (theInputDirectory != "" && theOutputDirectory != "")
            {
                theWaitForm.Show();
                // The update runs on a pool thread so the message loop below keeps the wait form
                // responsive. Application.Run returns only when Application.Exit is called, which
                // happens here from the OK button.
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateFiles), "");
                System.Windows.Forms.Application.Run();
            }
        }

        /// <summary>
        /// Order matters: files are copied before registry values are written, and the local XML
        /// file is replaced last. Finish runs only after all three succeed, so backups remain
        /// available for RollBack until then. If the main application is still running after the
        /// wait, nothing is changed and a reboot is suggested.
        /// </summary>
        private void UpdateFiles(object stateInfo)
        {
            List<String> exceptionsList = new List<String>();
            try
            {
                theWaitForm.SetStatusText(Languages.CurrentLanguage.WaitingForCallAppToClose);
                if (this.WaitForCallingAppToClose()){
                    theWaitForm.SetStatusText(Languages.CurrentLanguage.WaitWhileUpdating);
                    this.CopyTheFiles();
                    this.UpdateRegistry();
                    this.UpdateXmlFile();
                    theWaitForm.SetActionText("");
                    theCommandManager.Finish();

                    RSDirectory.TryDeleteDir(theInputDirectory);
                    theWaitForm.SetStatus(WaitForm.Status.Ok);
                    RSRegistry.write(RSRegistryKey.MachineInstallUpdate, 0);
                }
                else{
                    theWaitForm.SetStatusText(Languages.CurrentLanguage.TryRebooting);
                }
                // Showing the OK button lets the user end the message loop, which triggers the
                // restart.
                theWaitForm.SetBtOkVisible(true);
            }
            catch (FileInUseException)
            {
                // A locked file is reported as a reboot hint rather than with error details, and
                // the files already changed are rolled back.
                theWaitForm.Say(Languages.CurrentLanguage.TryRebooting, Languages.CurrentLanguage.ErrorWord, MessageBoxIcon.Error);
                this.RollBack();
                theWaitForm.SetStatusText(Languages.CurrentLanguage.TryRebooting);
                theWaitForm.SetStatus(WaitForm.Status.Error);
            }
            catch (Exception except)
            {
                // The message is kept for the details list passed to HandleErrors, and the input
                // directory is removed after the rollback.
                exceptionsList.Add(except.Message);
                theWaitForm.Say(Languages.CurrentLanguage.ProblemUpdatingFiles, Languages.CurrentLanguage.ErrorWord, MessageBoxIcon.Error);
                this.RollBack();
                RSRegistry.write(RSRegistryKey.MachineInstallUpdate, 0);
                theWaitForm.SetStatusText(Languages.CurrentLanguage.ProblemUpdatingFiles);
                theWaitForm.SetActionText(Languages.CurrentLanguage.ClickDetails);

                theWaitForm.SetStatus(WaitForm.Status.Error);
                theWaitForm.HandleErrors(exceptionsList);
                RSDirectory.TryDeleteDir(theInputDirectory);
            }
        }

        /// <summary>
        /// Undoes every executed command, then deletes the new XML file and the input directory. A
        /// failure resets progress to zero in the RollBack state and shows the error text.
        /// </summary>
        private void RollBack(){
            try{
                this.theCommandManager.RollBack();
                RSFile.TryDelete(this.theNewXMLFile.GetFullName(),false);
                RSDirectory.TryDeleteDir(theInputDirectory);
            }catch(Exception e){
                this.theCommandManager.RaiseStateChanged(0, "", UpdateEventArgs.Status.RollBack);
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Copies the new XML file over the local one in one step, so a failed copy leaves the local
        /// file as it was; the failure is reported as FileInUseException. Removing the downloaded
        /// copy afterwards is attempted, and any failure there is ignored.
        /// </summary>
        private void UpdateXmlFile()
        {
            if (File.Exists(theNewXMLFile.GetFullName()))
            {
                try
                {
                    File.Copy(theNewXMLFile.GetFullName(), this.theLocalXMLFile.GetFullName(), true);
                }
                catch (Exception) { 
                    throw new FileInUseException("Can't update the file " + theLocalXMLFile.GetFullName() +
                        " because it is in use.");
                }
                try
                {
                    File.Delete(theNewXMLFile.GetFullName());
                }
                catch (Exception) { }
            }
            else{
                throw new XMLFileNotFoundException("Can't find the new XML file : " + theNewXMLFile.GetFullName());
            }
        }

        /// <summary>
        /// Each registry value listed in the new XML file becomes a RegistryCmd passed to the
        /// command manager's Execute, one at a time in list order.
        /// </summary>
        private void UpdateRegistry()
        {
            foreach (XMLParser.registryInfo.RSRegistryInfo theKeyInfo in theNewXMLFile.GetRSRegistryInfoList())
            {
                RegistryCmd regCmd = new RegistryCmd(theKeyInfo.KeyName, theKeyInfo.ValueName, theKeyInfo.Value);
                CommandManager.GetInstance().Execute(regCmd);
            }
        }

        /// <summary>
        /// Posts the registered close message, then polls for processes with the main application's
        /// name until none remain or the Seconds part of the elapsed time reaches 5. Any processes
        /// still running are then killed. Returns true only when none are left afterwards, and
        /// false on any error.
        /// </summary>
        private bool WaitForCallingAppToClose()
        {
            bool success;
            try
            {

                uint wParam = RegisterWindowMessage("CloseRETSCREEN");
                PostMessage((IntPtr)0xFFFF, wParam, IntPtr.Zero, IntPtr.Zero);
                Process[] Processes;
                DateTime StartTime = DateTime.Now;
                do
                {
                    Processes = Process.GetProcessesByName(FCControler.RETSCREEN_PROCESS_NAME);
                    if (Processes.Length <= 0)
                        break;
                    TimeSpan Elapsed = DateTime.Now - StartTime;
                    if (Elapsed.Seconds >= 5)
                        break;
                }
                while (true);
                // Kill failures are ignored, each on its own, so the others are still killed; the
                // process count below decides the result.
                foreach (Process process in Processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception) { }
                }
                success = (Process.GetProcessesByName(FCControler.RETSCREEN_PROCESS_NAME).Length == 0);
            }
            catch (Exception) { success = false; }

            return success;
        }
    }       
}
