/*
 * RETScreen.exe's Excel side (P5, P9, W4, W11): Excel can't run here, so a test double of the Excel
 * host (FakeExcel) stands in for the COM lookup; everything up to it is the program's own code.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static Tests.ProjectWindowTests;

namespace Tests
{
    /// <summary>
    /// Both this class and ProjectWindowTests belong to the Display collection, so xUnit runs their
    /// tests one after another. Both classes write the same registry keys and the same files under
    /// UiDriver.Home.
    /// </summary>
    [Collection("Display")]
    public class ExcelTests
    {
        const string RS4HKCU = @"HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4";
        /// <summary>
        /// The per-user settings folder under UiDriver.Home holds the user copy of RETScreen4.xlt
        /// and ListViewSettings.dat; the trailing slash lets file names be appended directly.
        /// </summary>
        static readonly string AppData = Path.Combine(UiDriver.Home, ".config/RETScreen/RETScreen4/");

        /// <summary>
        /// The sheets' code names are CHP_Intro, INT, MOD and CST, and the cell keys the tests read
        /// are built from them, as in "INT!F10".
        /// </summary>
        static FakeExcel OpenExcel(string path)
        {
            return new FakeExcel(path, "CHP_Intro", "INT", "MOD", "CST");
        }

        /// <summary>
        /// Starts with no switch and does nothing with any window, then reads the private
        /// messageList of the program's ErrorHandler singleton through reflection and returns it as
        /// a string array under "trace".
        /// </summary>
        static void StartWithoutSwitch()
        {
            Install("2.8");
            RunProgram(delegate (Form form) { });
            object errorHandler = typeof(ProjectForm.Program).Assembly.GetType("ProjectForm.Model.Tools.ErrorHandler")
                .GetMethod("getInstance").Invoke(null, null);
            Result("trace", Field<ArrayList>(errorHandler, "messageList").ToArray(typeof(string)));
        }

        [Fact]
        public void AStartWithoutSwitchRefreshesTheUserCopyAndAsksExcelForIt()
        {
            // Deleting the user copy first means its presence after the run shows that this start
            // wrote it.
            File.Delete(AppData + "RETScreen4.xlt");

            AppDomain run = UiDriver.RunInNewDomain(StartWithoutSwitch, "args", new string[0]);

            Assert.True(File.Exists(AppData + "RETScreen4.xlt"));
            Assert.Contains("1 parameter : The file path : \"" + AppData + "RETScreen4.xlt\"", (string[])run.GetData("trace"));
            Assert.Empty((string[])run.GetData("windows"));
        }

        /// <summary>
        /// With "withoutCST" in the domain data, the workbook has no CST sheet. The action opens
        /// the first case study with OK; the close message is sent only if the window still exists,
        /// so that Main returns.
        /// </summary>
        static void OpenACaseStudy()
        {
            Install("2.8");
            FakeExcel excel = Data("withoutCST") == null ? OpenExcel("/RETScreen4.xlt") : new FakeExcel("/RETScreen4.xlt", "CHP_Intro", "INT", "MOD");
            excel.Attach(true);
            RunProgram(delegate (Form form)
            {
                ListView list = (form as ProjectForm.ProjectForm).getLsvProject();
                SelectTab(form, "tabCaseStudy");
                list.Items[0].Selected = true;
                Press(form, "btnOk");
                Result("windowClosed", !form.Visible);
                if (!form.IsDisposed)
                    SendCloseMessage(form);
            });
            string cells = "";
            // Sorting by key makes the string independent of the order in which the program wrote
            // the cells.
            foreach (var cell in new System.Collections.Generic.SortedDictionary<string, object>(excel.Cells))
                cells += cell.Key + "=" + cell.Value + ";";
            Result("cells", cells);
            Result("excel", excel.ScreenUpdating + " " + excel.EnableEvents + " " + excel.Calculation + " " + excel.ReferenceStyle);
            Result("lastProject", Registry.GetValue(RS4HKCU, "lastProjectID", ""));
        }

        [Fact]
        public void OkOnACaseStudyLoadsItsValuesIntoTheWorkbook()
        {
            AppDomain run = UiDriver.RunInNewDomain(OpenACaseStudy, "args", new[] { "-e", "-l", "English" });

            Assert.Equal("CHP_Intro!D8=English;CST!E20=2500000;INT!F10=Wind farm;INT!F12=Power;INT!F14=Canada;INT!F16=Timmins;"
                + "INT!F18=City of Timmins;INT!F20=RETScreen;INT!F22=12/18/2008 00:00:00;INT!F24=English;MOD!E640=1500;",
                run.GetData("cells"));
            Assert.Equal("True True xlCalculationAutomatic xlA1", run.GetData("excel"));
            Assert.Equal("1", run.GetData("lastProject"));
            Assert.Equal(true, run.GetData("windowClosed"));

            // A value for a sheet the workbook doesn't hold is passed over.
            File.Delete(AppData + "ListViewSettings.dat");
            // In this run the workbook has no CST sheet: the MOD value still arrives and no CST
            // cell is written.
            run = UiDriver.RunInNewDomain(OpenACaseStudy, "args", new[] { "-e", "-l", "English" }, "withoutCST", true);
            Assert.Contains("MOD!E640=1500;", (string)run.GetData("cells"));
            Assert.DoesNotContain("CST!", (string)run.GetData("cells"));
        }

        /// <summary>
        /// Calls DataExtractor's non-public AdjustEnergieModelSheetRows with a one-row map (id 1,
        /// code INT0650) and a one-row project array whose third column holds an R1C1 formula; the
        /// method rewrites that array element in place, and the new value is read back.
        /// </summary>
        static void AdjustAFormula()
        {
            OpenExcel("/RETScreen4.xlt").Attach(true);
            System.Data.DataTable map = new System.Data.DataTable();
            map.Columns.Add("id", typeof(int));
            map.Columns.Add("name");
            map.Columns.Add("code");
            map.Rows.Add(1, "cost", "INT0650");
            // A cell at row 650 outside the energy model sheet, pointing into it at rows 630 and 650.
            object[,] project = { { 1, "", "=' '!R[-20]C+' '!RC[1]" } };
            object extractor = typeof(ProjectForm.Program).Assembly.GetType("ProjectForm.Model.Data.DataExtractor").GetMethod("getInstance").Invoke(null, null);
            Call(extractor, "AdjustEnergieModelSheetRows", map, project);
            Result("formula", project[0, 2]);
        }

        [Fact]
        public void OnTheNewMapOnlyReferencesBelowRow640OfTheEnergyModelMoveDown()
        {
            // Seen from row 650, R[-20] points at row 630, above 640, and stays; RC[1] points at
            // row 650 and moves 9 rows down, to R[9] (row 659).
            Assert.Equal("=' '!R[-20]C+' '!R[9]C[1]", UiDriver.RunInNewDomain(AdjustAFormula).GetData("formula"));
        }

        /// <summary>
        /// ExcelAdapter gets only the application here, so the program must reach the workbook
        /// through Workbooks from the -f path. A change in another cell followed by a recalculation
        /// must leave the window up; a change in the language cell followed by a recalculation must
        /// end the run.
        /// </summary>
        static void ChangeTheLanguageInExcel()
        {
            Install("2.8");
            FakeExcel excel = OpenExcel((string)Data("workbook"));
            excel.Attach(false);
            RunProgram(delegate (Form form)
            {
                FakeSheet start = excel.Workbook.Sheets[0];
                start.RaiseChange(9, 4);
                excel.Workbook.RaiseSheetCalculate();
                Result("afterOtherCell", form.Visible);
                // Row 8, column 4 is D8, the cell where the case study load wrote the language
                // (CHP_Intro!D8).
                start.RaiseChange(RETScreenLanguageRow, RETScreenLanguageColumn);
                excel.Workbook.RaiseSheetCalculate();
            });
            Result("excelVisible", excel.Visible);
        }

        const int RETScreenLanguageRow = 8, RETScreenLanguageColumn = 4;

        [Fact]
        public void ALanguageChangeInTheWorkbookEndsTheProgramAtTheNextRecalculation()
        {
            string workbook = Path.Combine(UiDriver.Home, "Book.xls");
            string ret = MakeRet(UiDriver.Home, "Book");

            // Excel names its workbook with a backslash, as on Windows.
            AppDomain run = UiDriver.RunInNewDomain(ChangeTheLanguageInExcel, "workbook", workbook,
                "args", new[] { "-e", "-r", ret, "-f", UiDriver.Home + "\\Book.xls" });

            Assert.Equal(true, run.GetData("afterOtherCell"));
            Assert.Equal(true, run.GetData("excelVisible"));
        }

        /// <summary>
        /// With UserDefaultLanguage emptied, the Welcome dialog is shown by itself and its French
        /// button is clicked. The stored default, the language cell and the path passed to
        /// SaveCopyAs come back.
        /// </summary>
        static void ChooseALanguage()
        {
            Install("2.8");
            Registry.SetValue(RS4HKCU, "UserDefaultLanguage", "");
            FakeExcel excel = OpenExcel("/RETScreen4.xlt");
            excel.Attach(true);
            UiDriver user = new UiDriver();
            user.Act = delegate (Form form) { Field<Button>(form, "btn_French").PerformClick(); };
            user.Run(() => new ProjectForm.Welcome().ShowDialog());
            Result("default", Registry.GetValue(RS4HKCU, "UserDefaultLanguage", ""));
            Result("language", excel.Cells["CHP_Intro!D8"]);
            Result("saved", excel.Workbook.SavedCopy);
        }

        [Fact]
        public void TheWelcomeDialogStoresTheLanguageAndTranslatesAndSavesTheWorkbook()
        {
            AppDomain run = UiDriver.RunInNewDomain(ChooseALanguage);

            Assert.Equal("French", run.GetData("default"));
            Assert.Equal("French", run.GetData("language"));
            // The translated workbook is saved as the user copy in the settings folder.
            Assert.Equal(AppData + "RETScreen4.xlt", run.GetData("saved"));
        }
    }
}
