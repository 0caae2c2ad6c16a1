/*
 * RETScreen.exe (jobs P1, P3 to P9, W1 to W8, W10, W11) through the program's own start,
 * Program.Main, each run in a new application domain (UiDriver.RunInNewDomain) with the registry
 * entries an installed machine has and the reference database built from its schema script.
 * Scenario methods run in that domain: they take their values and give their results through the
 * domain's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ExcelTests is in the same Display collection, so xUnit runs these tests one at a time
    /// alongside those. Both classes use the same registry keys and the same settings folder under
    /// UiDriver.Home.
    /// </summary>
    [Collection("Display")]
    public class ProjectWindowTests : IDisposable
    {
        const string RS4HKLM = @"HKEY_LOCAL_MACHINE\SOFTWARE\RETScreen\RETScreen4";
        const string RS4HKCU = @"HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4";
        /// <summary>
        /// The folder of the program's assembly, with a trailing separator, so that file names such
        /// as "RETScreen4.RS1" can be appended directly, as TranslateARunBetweenOtherPieces does.
        /// </summary>
        internal static readonly string ProgramDir = Path.GetDirectoryName(typeof(ProjectForm.Program).Assembly.Location) + Path.DirectorySeparatorChar;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own uniquely named
        /// folder, created in the constructor and removed with its contents in Dispose.
        /// </summary>
        internal readonly string work = Path.Combine(UiDriver.Home, Guid.NewGuid().ToString("N"));

        /// <summary>Steps of the running scenario (static fields are per domain).</summary>
        internal static int step;
        /// <summary>
        /// The path that BrowseForProjects types into the file dialog. It must be set before the
        /// step that opens the dialog, and as a static field it exists only in the scenario's
        /// domain.
        /// </summary>
        static string nextFile = "";

        public ProjectWindowTests()
        {
            Directory.CreateDirectory(work);
            // Each test starts without saved list layouts.
            File.Delete(Path.Combine(UiDriver.Home, ".config/RETScreen/RETScreen4/ListViewSettings.dat"));
        }

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        // + In the program's domain -------------------------------------------------------------

        internal static object Data(string name)
        {
            // Returns null for any name the test did not pass; scenarios treat that as "not
            // given", as with "answer", "sort" and "withoutCST".
            return AppDomain.CurrentDomain.GetData(name);
        }

        internal static void Result(string name, object value)
        {
            // The value goes into the domain's data, where the test reads it back through the
            // AppDomain that RunInNewDomain returned.
            AppDomain.CurrentDomain.SetData(name, value);
        }

        /// <summary>What an installed machine has: the program folder and MDAC's version.</summary>
        internal static void Install(string mdac)
        {
            Registry.SetValue(RS4HKLM, "ProgramPath", ProgramDir);
            // The MDAC version the start checks: most scenarios pass "2.8", and the old-version
            // test passes "2.5" and "2.53.6200.2".
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DataAccess", "FullInstallVer", mdac);
            // The per-user values start empty, so nothing left by an earlier run carries over.
            Registry.SetValue(RS4HKCU, "lastSavedRet", "");
            Registry.SetValue(RS4HKCU, "HWND_Combination", "");
            Registry.SetValue(RS4HKLM, "Update", 0);
            Registry.SetValue(RS4HKLM, "installLang", "English");
            Registry.SetValue(RS4HKCU, "installLang", "");
        }

        /// <summary>Runs Main with the args of the domain's data; the messages shown come back.</summary>
        internal static void RunProgram(Action<Form> act)
        {
            UiDriver user = new UiDriver();
            // An "answer" in the domain data, such as DialogResult.No in the delete test, replaces
            // UiDriver's Answer for the run.
            if (Data("answer") != null)
                user.Answer = (DialogResult)Data("answer");
            user.Act = act;
            user.Run(() => ProjectForm.Program.Main((string[])Data("args")));
            // These are stored only after Main returns, so they cover the whole run.
            Result("messages", user.Messages.ToArray());
            Result("windows", user.Windows.ToArray());
        }

        internal static T Field<T>(object owner, string name)
        {
            // The field is looked up by name among the non-public instance fields of the object's
            // runtime type; if the name is not found, GetField returns null and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static void Call(object owner, string method, params object[] args)
        {
            // Reaches protected handlers such as WndProc, OnActivated and OnColumnClick, as if the
            // event had come from the system; an exception inside arrives wrapped by Invoke.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        internal static void Press(Form form, string button)
        {
            // PerformClick runs the button's click handlers as a user's click would.
            Field<Button>(form, button).PerformClick();
        }

        internal static void SelectTab(Form form, string tab)
        {
            Field<TabControl>(form, "tcProject").SelectTab(tab);
        }

        /// <summary>
        /// Sends the window the registered close message, as RETScreenFC.exe asks it to close.
        /// </summary>
        internal static void SendCloseMessage(Form form)
        {
            // The window keeps its registered message id in theCloseRetscreenMsgId; WndProc is
            // called directly with that id and the window's own handle.
            uint closeMessage = Field<uint>(form, "theCloseRetscreenMsgId");
            Call(form, "WndProc", Message.Create(form.Handle, (int)closeMessage, IntPtr.Zero, IntPtr.Zero));
        }

        /// <summary>Header, with "-" for a hidden column, then one line a row.</summary>
        static string[] Rows(ListView list)
        {
            List<string> rows = new List<string>();
            List<string> header = new List<string>();
            foreach (ColumnHeader column in list.Columns)
                header.Add(column.Width > 0 ? column.Text : "-");
            rows.Add(string.Join("|", header.ToArray()));
            foreach (ListViewItem item in list.Items)
            {
                List<string> cells = new List<string>();
                // Every subitem is listed, so a row has as many fields as the item has subitems,
                // whatever the column count.
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems)
                    cells.Add(cell.Text);
                rows.Add(string.Join("|", cells.ToArray()));
            }
            return rows.ToArray();
        }

        internal static string[] Names(ListView list)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem item in list.Items)
                names.Add(item.SubItems[3].Text);
            return names.ToArray();
        }

        /// <summary>Types a path into an open file dialog and opens it.</summary>
        static void ChooseFile(Form dialog, string path)
        {
            // Only controls of exactly type ComboBox with DropDown style, which is the editable
            // name box, get the path.
            foreach (Control control in AllControls(dialog))
                if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
                    control.Text = path;
            // Presses each button whose text, without the "&" of its access key, is "Open".
            foreach (Control control in AllControls(dialog))
                if (control is Button && control.Text.Replace("&", "") == "Open")
                    ((Button)control).PerformClick();
        }

        static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth first: each control comes before its own children.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in AllControls(control))
                    yield return child;
            }
        }

        // + Files of the tests --------------------------------------------------------------------

        /// <summary>A .RET file: the sample project database of Project.RET.sql, zipped.</summary>
        internal static string MakeRet(string work, string name, string change = "")
        {
            string database = Path.Combine(work, name + ".db");
            // The database is deleted first so that the schema script runs on a new file rather
            // than on tables from an earlier call.
            File.Delete(database);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                // The change is appended to the script, so it runs after the sample rows are in;
                // "DELETE FROM ProjectData WHERE projectId = 1;" leaves projects 2 and 3.
                new SqliteCommand(File.ReadAllText(Path.Combine(ProgramDir, "Project.RET.sql")) + change, connection).ExecuteNonQuery();
            }
            string ret = Path.Combine(work, name + ".ret");
            File.Delete(ret);
            // ZipArchiveMode.Create needs a path where no file exists, hence the delete above; the
            // archive holds the single entry Project.mdb.
            using (ZipArchive archive = ZipFile.Open(ret, ZipArchiveMode.Create))
                archive.CreateEntryFromFile(database, "Project.mdb");
            return ret;
        }

        /// <summary>The project ids and the projectCount of a .RET file.</summary>
        string ReadRet(string ret)
        {
            string database = Path.Combine(work, "read.db");
            // read.db is deleted first because ExtractToFile without overwrite fails on an
            // existing file.
            File.Delete(database);
            using (ZipArchive archive = ZipFile.OpenRead(ret))
                archive.Entries[0].ExtractToFile(database);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                // Returns the distinct project ids in ascending order, joined with commas, such as
                // "1,2,3"; with no rows the result is null, which shows as an empty list in the
                // string.
                object ids = new SqliteCommand("SELECT group_concat(projectId) FROM (SELECT DISTINCT projectId FROM ProjectData ORDER BY projectId);", connection).ExecuteScalar();
                object count = new SqliteCommand("SELECT [Value] FROM Parameter WHERE name = 'projectCount';", connection).ExecuteScalar();
                // For the unchanged sample file, this gives "1,2,3 count 3".
                return ids + " count " + count;
            }
        }

        // + P1 P3 P4 P6 P7 ----------------------------------------------------------------------

        static void StartOnly()
        {
            // The MDAC version and the switches reach this method through the domain data that
            // Start sets.
            Install((string)Data("mdac"));
            RunProgram(delegate (Form form) { });
        }

        AppDomain Start(string mdac, params string[] args)
        {
            return UiDriver.RunInNewDomain(StartOnly, "mdac", mdac, "args", args);
        }

        [Fact]
        public void OldDataAccessComponentsAreReportedInTheLanguage()
        {
            // Version 2.5 is below 2.6, so the first message is the requirement, in English by
            // default.
            Assert.StartsWith("This software requires Microsoft Data Access Components (MDAC) version 2.6",
                ((string[])Start("2.5").GetData("messages"))[0]);
            // A four-part version below 2.6 gets the same message, and -l French gives it in
            // French.
            Assert.StartsWith("Ce logiciel nécessite Microsoft Data Access Components (MDAC) version 2.6",
                ((string[])Start("2.53.6200.2", "-l", "French", "-e").GetData("messages"))[0]);
        }

        [Fact]
        public void CompactWritesACopyThatOpens()
        {
            string source = Path.Combine(ProgramDir, "RETScreen4.RS1");
            string copy = Path.Combine(work, "copy.RS1");

            // -c takes the source, the target and a password.
            AppDomain run = Start("2.8", "-c", source, copy, "password");

            Assert.Empty((string[])run.GetData("messages"));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + copy + ";FailIfMissing=True"))
            {
                connection.Open();
                // The copy still holds the reference database's two projects.
                Assert.Equal(2L, new SqliteCommand("SELECT count(DISTINCT projectId) FROM ProjectData;", connection).ExecuteScalar());
            }
            // With only the source after -c, the program answers with this one message.
            Assert.Equal(new[] { "Wrong number of parameters to compact the file." }, (string[])Start("2.8", "-c", source).GetData("messages"));
        }

        [Fact]
        public void CreatesAnEmptyDatabaseFile()
        {
            string file = Path.Combine(work, "new.ret");

            // -cdb takes the new file, a locale string and an empty password.
            AppDomain run = Start("2.8", "-cdb", file, ";LANGID=0x0409;CP=1252;COUNTRY=0", "");

            Assert.Empty((string[])run.GetData("messages"));
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True"))
            {
                connection.Open();
                // The new file opens as a SQLite database and has no tables.
                Assert.Equal(0L, new SqliteCommand("SELECT count(*) FROM sqlite_master;", connection).ExecuteScalar());
            }
            Assert.StartsWith("SQLite format 3", File.ReadAllText(file));
        }

        [Fact]
        public void ACrashWritesTheLogOnTheDesktop()
        {
            string desktop = Path.Combine(UiDriver.Home, "Desktop");
            Directory.CreateDirectory(desktop);
            // The old log is removed so that the log read below comes from this run.
            File.Delete(Path.Combine(desktop, "RETScreenErrorLog.txt"));

            // Started from a workbook while Excel isn't there: the program finds no workbook.
            AppDomain run = Start("2.8", "-l", "French", "-e", "-f", Path.Combine(work, "Book.xls"));

            Assert.StartsWith("Une erreur importante est survenue", ((string[])run.GetData("messages"))[0]);
            // The log on the desktop names the exception type.
            Assert.Contains("Error type: System.NullReferenceException", File.ReadAllText(Path.Combine(desktop, "RETScreenErrorLog.txt")));
        }

        [Fact]
        public void VersionSwitchOpensNoWindow()
        {
            AppDomain run = Start("2.8", "-v");

            Assert.Empty((string[])run.GetData("messages"));
            Assert.Empty((string[])run.GetData("windows"));
        }

        // + W1 --------------------------------------------------------------------------------------

        static void ListsInTheLanguage()
        {
            // Reads the window title and both lists as Rows strings, then sends the close message
            // so that Main returns.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                ProjectForm.ProjectForm window = form as ProjectForm.ProjectForm;
                Result("title", form.Text);
                Result("caseStudies", Rows(window.getLsvProject()));
                Result("templates", Rows(window.getLsvTemplate()));
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void TemplatesAndCaseStudiesAreListedInTheLanguage()
        {
            AppDomain run = UiDriver.RunInNewDomain(ListsInTheLanguage, "args", new[] { "-e", "-l", "French" });

            Assert.Equal("RETScreen - Projets", run.GetData("title"));
            // The type and language columns come out in French, as Électricité and Anglais in the
            // first row.
            Assert.Equal(new[] {
                "-|-|-|Nom du projet|Type|Lieu du projet|Lieu des données climatiques|-|-|-|-",
                "1|6000101|1|Parc éolien|Électricité|Canada|Timmins|City of Timmins|RETScreen|39800|Anglais",
                "2|6000102|2|Chaufferie au bois|Chauffage|France|Lyon|Ville de Lyon|RETScreen|39810|Français" },
                (string[])run.GetData("caseStudies"));
            Assert.Equal(new[] {
                "-|-|-|Nom du projet|Type|-|-|-|-|-|-",
                "10|6000201|1|Projet d'électricité|Électricité|||||39800|Anglais",
                "11|6000202|2|Projet de chauffage|Chauffage|||||39800|Français" },
                (string[])run.GetData("templates"));
        }

        static void TranslateARunBetweenOtherPieces()
        {
            Install("2.8");
            // The database manager gets the language French and the RS1 reference database before
            // the static translation is called.
            System.Reflection.Assembly program = typeof(ProjectForm.Program).Assembly;
            Type database = program.GetType("ProjectForm.Model.Database.DBManager");
            object manager = database.GetMethod("getInstance").Invoke(null, null);
            database.GetMethod("setLanguage").Invoke(manager, new object[] { "French" });
            database.GetMethod("setTheRS1Path").Invoke(manager, new object[] { ProgramDir + "RETScreen4.RS1" });
            Result("text", program.GetType("ProjectForm.Model.Tools.LanguageTool").GetMethod("translatePartOfStringII")
                .Invoke(null, new object[] { "x-Wind farm-y", "English", '-' }));
        }

        [Fact]
        public void ARunOfPiecesIsTranslatedAndThePiecesAfterItAreKept()
        {
            // Only "Wind farm" between the dashes is translated; "x" and "y" stay as they are.
            Assert.Equal("x-Parc éolien-y", UiDriver.RunInNewDomain(TranslateARunBetweenOtherPieces).GetData("text"));
        }

        // + W2 W3 -----------------------------------------------------------------------------------

        static void BrowseForProjects()
        {
            // The action runs for every window. A window that is not the project window is the
            // file dialog, and it gets nextFile typed in. The project window first browses to the
            // text file, then switches nextFile to the .RET file so that the next dialog to open
            // gets it, and selects the RET tab.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                ProjectForm.ProjectForm window = form as ProjectForm.ProjectForm;
                if (window == null)
                {
                    ChooseFile(form, nextFile);
                    return;
                }
                nextFile = (string)Data("text");
                Press(form, "btnPath");
                // After the refused file, the case study tab is the one selected.
                Result("afterText", Field<TabControl>(form, "tcProject").SelectedTab.Name);
                nextFile = (string)Data("ret");
                SelectTab(form, "tabRET");
                Result("projects", Names(window.getLsvProjectsRET()));
                Result("path", Field<TextBox>(form, "tbPath").Text);
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void BrowsingOpensARetFileAndRefusesAnIncompatibleOne()
        {
            string text = Path.Combine(work, "x.ret");
            // This file has the .ret extension but holds plain text.
            File.WriteAllText(text, "not a project database");
            string ret = MakeRet(work, "projects");

            AppDomain run = UiDriver.RunInNewDomain(BrowseForProjects, "args", new[] { "-e" }, "text", text, "ret", ret);

            Assert.Equal(new[] { "This project is incompatible.To update to the latest version, please download RETScreen software from the Website (http://www.downloads.example)." },
                (string[])run.GetData("messages"));
            Assert.Equal("tabCaseStudy", run.GetData("afterText"));
            // The sample file's three projects, in list order.
            Assert.Equal(new[] { "Solar park", "School heating", "Parc éolien de Gaspé" }, (string[])run.GetData("projects"));
            Assert.Equal(ret, run.GetData("path"));
        }

        static void ReloadAChangedFile()
        {
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                string ret = (string)Data("ret");
                File.Copy((string)Data("changed"), ret, true);
                // The write time is set one minute ahead, so it differs from the time the file had
                // when the program opened it, even if the copy happens within the same second.
                File.SetLastWriteTime(ret, DateTime.Now.AddMinutes(1));
                // OnActivated is called directly, as when the window gets the focus again.
                Call(form, "OnActivated", EventArgs.Empty);
                Result("projects", Names((form as ProjectForm.ProjectForm).getLsvProjectsRET()));
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void TheListReloadsWhenTheRetFileChangesOnDisk()
        {
            string ret = MakeRet(work, "open");
            // This file lacks project 1, so Solar park is gone after the reload.
            string changed = MakeRet(work, "changed", "DELETE FROM ProjectData WHERE projectId = 1;");

            AppDomain run = UiDriver.RunInNewDomain(ReloadAChangedFile, "args", new[] { "-e", "-r", ret }, "ret", ret, "changed", changed);

            Assert.Equal(new[] { "School heating", "Parc éolien de Gaspé" }, (string[])run.GetData("projects"));
        }

        static void DeleteTwoProjects()
        {
            // The close message after the confirm lets Main return, with the list as it stands
            // after the answer.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                ProjectForm.ProjectForm window = form as ProjectForm.ProjectForm;
                ListView list = window.getLsvProjectsRET();
                // Rows 0 and 1 are marked with Delete; row 1 gets three presses, and the Yes run
                // shows that both rows end up deleted.
                list.Items[0].Selected = true;
                Press(form, "btnDelete");
                list.Items[1].Selected = true;
                Press(form, "btnDelete");
                list.Items[1].Selected = true;
                Press(form, "btnDelete");
                list.Items[1].Selected = true;
                Press(form, "btnDelete");
                // btnDelConfirm asks the question, which is answered with the domain's "answer".
                Press(form, "btnDelConfirm");
                Result("projects", Names(window.getLsvProjectsRET()));
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void MarkedProjectsAreDeletedFromTheRetFileOnYesOnly()
        {
            string ret = MakeRet(work, "delete");

            AppDomain no = UiDriver.RunInNewDomain(DeleteTwoProjects, "args", new[] { "-e", "-r", ret }, "answer", DialogResult.No);

            // After No, the file still holds projects 1 to 3 with projectCount 3.
            Assert.Equal("1,2,3 count 3", ReadRet(ret));
            Assert.Equal(3, ((string[])no.GetData("projects")).Length);

            // The same file is used again, since the No answer left it unchanged.
            AppDomain yes = UiDriver.RunInNewDomain(DeleteTwoProjects, "args", new[] { "-e", "-r", ret }, "answer", DialogResult.Yes);

            Assert.Equal(new[] { "Parc éolien de Gaspé" }, (string[])yes.GetData("projects"));
            // Yes removes projects 1 and 2 and lowers projectCount to 1.
            Assert.Equal("3 count 1", ReadRet(ret));
            // The question names the first marked project.
            Assert.StartsWith("Delete project: Solar park, ", ((string[])yes.GetData("messages"))[0]);
        }

        static void DropFiles()
        {
            // Any window other than the project window is the file dialog that btnPath opens, and
            // it is cancelled. Row 1 of the first file is marked before the other file is dropped,
            // and the deletion is confirmed with Yes after that drop.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                ProjectForm.ProjectForm window = form as ProjectForm.ProjectForm;
                if (window == null)
                {
                    foreach (Control control in AllControls(form))
                        if (control is Button && control.Text.Replace("&", "") == "Cancel")
                            ((Button)control).PerformClick();
                    return;
                }
                Press(form, "btnPath");
                ListView list = window.getLsvProjectsRET();
                list.Items[1].Selected = true;
                Press(form, "btnDelete");
                Drop(form, (string)Data("other"));
                Result("projects", Names(list));
                Press(form, "btnDelConfirm");
                Drop(form, (string)Data("text"));
                Result("afterText", Names(list));
                SendCloseMessage(form);
            });
        }

        static void Drop(Form form, string path)
        {
            // The path is given both as FileDrop and as "FileNameW", and the form's non-public
            // ProjForm1_DragDrop handler is called directly with the form as sender.
            DataObject data = new DataObject();
            data.SetData(DataFormats.FileDrop, new[] { path });
            data.SetData("FileNameW", new[] { path });
            // Key state and position are 0; all effects are allowed, and Move is the one chosen.
            Call(form, "ProjForm1_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Move));
        }

        [Fact]
        public void ADroppedRetFileOpensInPlaceOfTheLastOneWithoutItsMarksAndAnIncompatibleOneIsRefused()
        {
            string ret = MakeRet(work, "first");
            string other = MakeRet(work, "other", "DELETE FROM ProjectData WHERE projectId = 1;");
            string text = Path.Combine(work, "x.ret");
            File.WriteAllText(text, "not a project database");

            AppDomain run = UiDriver.RunInNewDomain(DropFiles, "args", new[] { "-e", "-r", ret }, "other", other, "text", text, "answer", DialogResult.Yes);

            Assert.Equal(new[] { "School heating", "Parc éolien de Gaspé" }, (string[])run.GetData("projects"));
            // The confirm after the drop left the other file as it was: ids 2 and 3, and the
            // projectCount of 3 that its change script did not touch. So the mark made on the
            // first file did not carry over.
            Assert.Equal("2,3 count 3", ReadRet(other));
            Assert.Equal(new[] { "This project is incompatible.To update to the latest version, please download RETScreen software from the Website (http://www.downloads.example)." },
                (string[])run.GetData("messages"));
            // After the refused drop, the list is empty.
            Assert.Empty((string[])run.GetData("afterText"));
        }

        // + W5 W6 W7 W8 W10 -------------------------------------------------------------------------

        static void SortAndResize()
        {
            // With "sort" set, the action sorts by column 3, widens column 4 to 150, moves column
            // 3 to display position 5 and presses OK; without it, the run only reads what the
            // start restored.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                ProjectForm.ProjectForm window = form as ProjectForm.ProjectForm;
                ListView list = window.getLsvProject();
                SelectTab(form, "tabCaseStudy");
                if (Data("sort") != null)
                {
                    Call(list, "OnColumnClick", new ColumnClickEventArgs(3));
                    list.Columns[4].Width = 150;
                    list.Columns[3].DisplayIndex = 5;
                    Press(form, "btnOk");
                }
                Result("names", Names(list));
                // Gives column 4's width, column 3's display index and the case study sort type,
                // separated by spaces.
                Result("layout", list.Columns[4].Width + " " + list.Columns[3].DisplayIndex + " " + window.getCaseStudySortedType());
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void ColumnSortAndLayoutChosenBeforeOkComeBackAtTheNextStart()
        {
            string[] args = { "-e", "-l", "English" };

            AppDomain first = UiDriver.RunInNewDomain(SortAndResize, "args", args, "sort", true);
            AppDomain next = UiDriver.RunInNewDomain(SortAndResize, "args", args);

            Assert.Equal(new[] { "Chaufferie au bois", "Wind farm" }, (string[])first.GetData("names"));
            // The second run lists the names in the order sorted in the first, so the chosen sort
            // came back at the start.
            Assert.Equal(new[] { "Chaufferie au bois", "Wind farm" }, (string[])next.GetData("names"));
            // Width 150, display index 5 and sort type 1, as chosen before OK in the first run.
            Assert.Equal("150 5 1", next.GetData("layout"));
        }

        static void HideAndShowAColumn()
        {
            // Two rounds: open the header menu, record each item with "+" when checked, click the
            // second item (Type, which is column 4), then record column 4's width and whether
            // hiddencolumns holds index 4.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                PrintableListView.PrintableListView list = (form as ProjectForm.ProjectForm).getLsvProject();
                SelectTab(form, "tabCaseStudy");
                ContextMenuStrip menu = Field<ContextMenuStrip>(form, "cmsHeader");
                List<string> widths = new List<string>();
                for (int i = 0; i < 2; i++)
                {
                    // The menu opens over the header row, above the first row.
                    Cursor.Position = list.PointToScreen(new System.Drawing.Point(20, 2));
                    menu.Show(list, new System.Drawing.Point(20, 2));
                    List<string> items = new List<string>();
                    foreach (ToolStripItem item in menu.Items)
                        items.Add(item.Text + (((ToolStripMenuItem)item).Checked ? "+" : "-"));
                    Result("menu" + i, string.Join(",", items.ToArray()));
                    // OnItemClicked is called directly, as a click on the second item.
                    Call(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(menu.Items[1]));
                    widths.Add(list.Columns[4].Width + (list.hiddencolumns.Contains(4) ? " hidden" : " shown"));
                }
                Result("widths", widths.ToArray());
                SendCloseMessage(form);
            });
        }

        static void OpenTheMenuOverAnEmptyList()
        {
            // The .RET file holds no project, and the menu opens below the header, over the empty
            // list.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                SelectTab(form, "tabRET");
                ContextMenuStrip menu = Field<ContextMenuStrip>(form, "cmsHeader");
                menu.Show((form as ProjectForm.ProjectForm).getLsvProjectsRET(), new System.Drawing.Point(20, 40));
                Result("items", menu.Items.Count);
                SendCloseMessage(form);
            });
        }

        [Fact]
        public void TheHeaderMenuHidesAndShowsAColumn()
        {
            // "DELETE FROM ProjectData;" leaves the file without any project.
            AppDomain empty = UiDriver.RunInNewDomain(OpenTheMenuOverAnEmptyList, "args", new[] { "-e", "-r", MakeRet(work, "empty", "DELETE FROM ProjectData;") });
            // The menu still gets its items over a list that has no rows.
            Assert.NotEqual(0, empty.GetData("items"));

            AppDomain run = UiDriver.RunInNewDomain(HideAndShowAColumn, "args", new[] { "-e", "-l", "English" });

            Assert.Equal("Project name+,Type+,Project location+,Climate data location+,Prepared for-", run.GetData("menu0"));
            Assert.Equal("Project name+,Type-,Project location+,Climate data location+,Prepared for-", run.GetData("menu1"));
            string[] widths = (string[])run.GetData("widths");
            // The first click hides Type: its width is 0 and index 4 is in hiddencolumns.
            Assert.Equal("0 hidden", widths[0]);
            Assert.EndsWith(" shown", widths[1]);
            // The second click shows it again, at a width above 0.
            Assert.NotEqual("0 shown", widths[1]);
        }

        static void PrintTheList()
        {
            // The action sees three kinds of windows. The project window presses btnPrint. The
            // preview checks that it got a document and closes. Any other window, the page setup
            // dialog, gets OK pressed, so the preview follows.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                if (form is ProjectForm.ProjectForm)
                {
                    SelectTab(form, "tabCaseStudy");
                    Press(form, "btnPrint");
                    SendCloseMessage(form);
                }
                else if (form is PrintPreviewDialog)
                {
                    Result("previewed", ((PrintPreviewDialog)form).Document != null);
                    form.Close();
                }
                else
                {
                    foreach (Control control in AllControls(form))
                        if (control is Button && control.Text == "OK")
                            ((Button)control).PerformClick();
                }
            });
        }

        [Fact]
        public void PrintShowsThePageSetupThenThePreview()
        {
            AppDomain run = UiDriver.RunInNewDomain(PrintTheList, "args", new[] { "-e", "-l", "English" });

            Assert.Empty((string[])run.GetData("messages"));
            // The page setup dialog's title is among the windows shown.
            Assert.Contains("Page Setup", (string[])run.GetData("windows"));
            Assert.Equal(true, run.GetData("previewed"));
        }

        static void AskForHelp()
        {
            Install("2.8");
            // Environment variables belong to the whole process, not to the domain, so
            // MONO_HELP_VIEWER is cleared again after the run.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", (string)Data("viewer"));
            RunProgram(delegate (Form form)
            {
                ListView list = (form as ProjectForm.ProjectForm).getLsvProject();
                SelectTab(form, "tabCaseStudy");
                // Row 1 is the case study whose second column is 6000102.
                list.Items[1].Selected = true;
                Call(list, "OnKeyUp", new KeyEventArgs(Keys.F1));
                SendCloseMessage(form);
            });
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
        }

        [Fact]
        public void F1AsksTheHelpViewerForTheSelectedRowsTopic()
        {
            string asked = Path.Combine(work, "asked.txt");
            string viewer = Path.Combine(work, "viewer.sh");
            // The viewer script writes the arguments it is given into asked.txt.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + asked + "\n");
            // chmod makes the script executable before it is used.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();

            UiDriver.RunInNewDomain(AskForHelp, "args", new[] { "-e", "-l", "English" }, "viewer", viewer);

            // The viewer runs as its own process, so this waits up to 50 times 100 ms, five
            // seconds in all, for its file.
            for (int i = 0; i < 50 && !File.Exists(asked); i++)
                System.Threading.Thread.Sleep(100);
            // The topic is named from the row's code: 6000102 gives hs6000102.htm.
            Assert.Equal(@"RETScreen4.chm::/html\hs6000102.htm", File.ReadAllText(asked).Trim());
        }

        static void CancelTheWindow()
        {
            // HWND_Combination is read while the window is open and again after Main returns; the
            // close message is sent only if Cancel left the window alive.
            Install("2.8");
            RunProgram(delegate (Form form)
            {
                Result("registered", Registry.GetValue(RS4HKCU, "HWND_Combination", ""));
                Press(form, "btnCancel");
                Result("visible", form.Visible);
                Result("closed", form.IsDisposed);
                if (!form.IsDisposed)
                    SendCloseMessage(form);
            });
            Result("afterClose", Registry.GetValue(RS4HKCU, "HWND_Combination", ""));
        }

        [Fact]
        public void CancelHidesTheWindowUnlessARetFileIsOpen()
        {
            AppDomain hide = UiDriver.RunInNewDomain(CancelTheWindow, "args", new[] { "-e" });
            // This run has a .RET file open through -r.
            AppDomain close = UiDriver.RunInNewDomain(CancelTheWindow, "args", new[] { "-e", "-r", MakeRet(work, "cancel") });

            // Without a .RET file, Cancel hides the window but keeps it.
            Assert.Equal(false, hide.GetData("visible"));
            Assert.Equal(false, hide.GetData("closed"));
            Assert.Equal(true, close.GetData("closed"));
            // While the window is open, the registry value has the form "/digits-digits".
            Assert.Matches("^/[0-9]+-[0-9]+$", (string)close.GetData("registered"));
            // Both runs leave the value empty once Main has returned.
            Assert.Equal("", close.GetData("afterClose"));
            Assert.Equal("", hide.GetData("afterClose"));
        }
    }
}
