/*
 * Starts up through the constructor: it parses the command-line switches, fills any gaps from
 * registry settings, connects the database, then builds the project window and runs its message
 * loop before returning. Each time the window is activated, a background check for updates starts,
 * and its result is passed back to the form through Invoke. Clicking the update link starts the
 * updater found in the program folder and exits. Workbook event handlers exit or close the window
 * when the language cell changes or the workbook closes. On shutdown, the three list layouts are
 * saved and the window handle is removed from the registry.
 */
using ProjectForm;
using ProjectForm.Model.Database;
using ProjectForm.Model.Settings;
using ProjectForm.Model.Tools;
using ProjectForm.Model.Utils;
using ProjectForm.Controlor.Interface;
using SaveListView;
using System;
using System.IO;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ProjectForm.Controlor
{
    partial class Retscreen : IRetscreen
    {
        public static readonly String UPDATER_PROC_NAME = "RETScreenU.exe";

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the temporary files are
        /// not removed at any fixed moment.
        /// </summary>
        ~Retscreen() {
            FileTool.deleteRetTempFiles();
        }
            
        private String theProgramPath = "";
        private String theFileOpened = "";
        private String theRETPath = "";
        private String theRS1Path = "";
        private ProjectForm theProjectForm;
        private bool isOpenedFromExcel = false;
        private bool RETTab = true;
        private bool isLanguageChanged = false;
        private String theLanguage = "";
        private DBManager theDBManager;
        private static ProcessChecker.CloseAppDelegate c;
        public Retscreen(String[] args)
        {
            theDBManager = DBManager.getInstance();
            // Switches match without regard to case. A consumed value is not skipped, so the next
            // pass of the loop also tests it as a switch.
            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].ToLower().Equals("-l"))
                    {
                        if (args.Length > i + 1)
                        {
                            // A value is taken only if one follows and it does not start with "-",
                            // so "-l -r x" leaves the language empty.
                            if (!args[i + 1].StartsWith("-"))
                            {
                                theLanguage = args[i + 1];
                            }
                        }
                    }
                    else if (args[i].ToLower().Equals("-r"))
                    {
                        if (args.Length > i + 1)
                        {
                            if (!args[i + 1].StartsWith("-"))
                            {
                                theRETPath = args[i + 1];
                            }
                        }
                    }
                    else if (args[i].ToLower().Equals("-e"))
                    {
                        isOpenedFromExcel = true;
                    }
                    else if (args[i].ToLower().Equals("-f"))
                    {
                        if (args.Length > i + 1)
                        {
                            // Unlike -l and -r, this takes the next argument even if it starts
                            // with "-".
                            theFileOpened = args[i+1];
                            addWorkbookEventHandler(RETScreenWorkbook.getInstance().getWorkbook(theFileOpened));
                        }
                    }
                    else if (args[i].ToLower().Equals("-open"))
                    {
                        RETTab = false;
                    }
                    else if (args[i].ToLower().Equals("-v"))
                    {
                        // Returns before any setup, so with -v no database is connected and no
                        // window is shown.
                        return;
                    }
                }
            }

            // Falls back to the last saved path, and clears that path both here and in the
            // registry if the file no longer exists.
            if (theRETPath.Equals(""))
            {
                theRETPath = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserLastSavedRET);
                if (!File.Exists(theRETPath))
                {
                    theRETPath = "";
                    RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserLastSavedRET, "");
                }
            }
            if (theFileOpened.Equals(""))
            {
                theFileOpened = RETScreenWorkbook.getInstance().getAppRETScreenModelPath();
            }
            // Language priority is the -l value, then the user install key, then the machine
            // install key, then "English".
            if (theLanguage.Equals(""))
            {
                theLanguage = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserInstallLang);
                if (theLanguage.Trim().Equals(""))
                {
                    theLanguage = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallLang);
                    if (theLanguage.Trim().Equals(""))
                    {
                        theLanguage = "English";
                    }
                }
            }
            theDBManager.setLanguage(theLanguage);
            theProgramPath = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath);
            theProgramPath = FileTool.checkPath(theProgramPath);
            theRS1Path = theProgramPath + Program.STR_RS1_NAME;
            
            theDBManager.setTheRS1Path(theRS1Path);
            // Ends the whole process with code -1, so nothing after this runs without a connected
            // main database.
            if (!theDBManager.isRS1Connected())
            {
                MessageBox.Show(null, "Can't find the main database", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                System.Environment.Exit(-1);
            }
            
            // An unsupported path only shows a message, and startup continues with the window.
            try
            {
                theDBManager.setTheRETPath(theRETPath);
            }
            catch (NotSupportedException e)
            {
                MessageBox.Show(e.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            theProjectForm = new ProjectForm(theDBManager, isOpenedFromExcel, theFileOpened, RETTab, this);
            // Records the window handle in the registry; closing() removes the same string.
            OneInstanceChecker.writeHWNDCombinationToReg(theProjectForm.Handle.ToString());

            theProjectForm.Activated += new EventHandler(theProjectForm_Activated);
            theProjectForm.GetUpdateAvailableLink().LinkClicked +=new LinkLabelLinkClickedEventHandler(Retscreen_LinkClicked);
            // Blocks until the form closes, so the constructor does not return while the window is
            // open.
            Application.Run(theProjectForm);
        }
        
        void theProjectForm_Activated(object sender, EventArgs e)
        {
            // Queues a new check on every activation, off the UI thread.
            ThreadPool.QueueUserWorkItem(checkForUpdate, "");
        }

        void Retscreen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            String updaterPath = theProgramPath + UPDATER_PROC_NAME;
            if (File.Exists(updaterPath))
            {
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = updaterPath;
                myProcess.Start();
                // Exits once the updater has started, so only the updater keeps running.
                Application.Exit();
            }
            else
            {
                MessageBox.Show("Can't find path to the RETScreenU.exe", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void checkForUpdate(object obj)
        {
            String installPath = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath);
            String updaterPath = installPath + UPDATER_PROC_NAME;
            try
            {
                // Invoke runs the form's delegate on the UI thread. The link is shown only if the
                // updater file exists and an update is available. Any failure, including one
                // raised while checking, is only written to the console.
                theProjectForm.Invoke(theProjectForm.updateLinkVisible, new object[] { File.Exists(updaterPath) && Model.Updater.LiveUpdate.IsUpdateAvailable() });
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Can't check for update : " + e.Message);
            }
        }

        private void StartProcessChecker()
        {
            var processChecker = new ProcessChecker();
            processChecker.Close += delegate()
            {
                
            };
            ThreadPool.QueueUserWorkItem(processChecker.Check, this);
        }

        private void workbook_WindowDeactivate(
                     My.Excel9.Interop.Window Wn)
        {
            // Closes the project window as soon as the Excel window loses focus.
            theProjectForm.Close();
        }

        private void workbook_SheetCalculate(object Sh)
        {
            
            // The exit waits for the next recalculation after the language cell has changed.
            if (isLanguageChanged)
            {
                Application.Exit();
            }
                
        }


        private void Retscreen_Change(
                        My.Excel9.Interop.Range Target)
        {
            // Only an edit of the exact language-selection cell sets the flag; edits of other
            // cells are ignored.
            if (Target.Row == RETScreenWorkbook.LANGUAGE_SELECTION_ROW &&
                Target.Column == RETScreenWorkbook.LANGUAGE_SELECTION_COLUMN)
            {
                isLanguageChanged = true;
            }
        }

        private void xlWorkbook_BeforeClose(ref bool Cancel)
        {
            Application.Exit();
        }

        void IRetscreen.cancel()
        {
           
        }

        public void closeAndSave()
        {
           
        }

        bool IRetscreen.saveSettings()
        {
            // Each list is stored under a fixed key together with its sort column index and sort
            // type. The result is whatever the settings manager reports for the combined save.
            MultiListViewSettings mlvSettings = new MultiListViewSettings();
            mlvSettings.Save("lsvProject", theProjectForm.getLsvProject(), theProjectForm.getCaseStudySortedIndex(), theProjectForm.getCaseStudySortedType());
            mlvSettings.Save("lsvProjectsRET", theProjectForm.getLsvProjectsRET(), theProjectForm.getRETSortedIndex(), theProjectForm.getRETSortedType());
            mlvSettings.Save("lsvTemplate", theProjectForm.getLsvTemplate(), theProjectForm.getTemplateSortedIndex(), theProjectForm.getTemplateSortedType());
            return SettingsManager.getInstance().saveSettings(mlvSettings);
        }

        bool IRetscreen.mustClose()
        {
            // True whenever a RET path is set, whether it came from -r or from the registry.
            return !theRETPath.Equals("");
        }

        public void closing()
        {
            // Uses the same handle string that was written at startup.
            OneInstanceChecker.removeHWNDCombinationFromReg(theProjectForm.Handle.ToString());
        }

    }
}
