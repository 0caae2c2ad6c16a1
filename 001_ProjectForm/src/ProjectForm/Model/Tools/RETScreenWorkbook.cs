/*
 * The RETScreen workbook in Excel, as the program sees it: every member works through
 * ExcelAdapter. The workbook opens from the user's application-data copy of the template, its
 * language is chosen in one cell of the start sheet (the workbook translates itself), and project
 * values are written to the cells that the map codes name. Where the workbook's own macros must do
 * the work, they are called through ExcelAdapter.useExcelFunction.
 */
using System;
using System.Text.RegularExpressions;
using ProjectForm.Userforms;
using Excel9 = My.Excel9.Interop;

namespace ProjectForm.Model.Tools
{
    class RETScreenWorkbook
    {
        /// <summary>
        /// Workbook templates for Excel 2003 and for Excel 2007, in the program folder and in the
        /// user's application data.
        /// </summary>
        public const string STR_MODEL_NAME = "RETScreen4.xlt";
        public const string STR_MODEL_2007_NAME = "RETScreen4.xltm";

        /// <summary>
        /// Code name of the start sheet, where the language is chosen.
        /// </summary>
        public const string START_SHEET = "CHP_Intro";

        /// <summary>
        /// The start sheet's cell where the language is chosen (D8).
        /// </summary>
        public const int LANGUAGE_SELECTION_ROW = 8;
        public const int LANGUAGE_SELECTION_COLUMN = 4;

        /// <summary>
        /// Names of the workbook's cells that hold the active map and the project parameters.
        /// </summary>
        private const string STR_ACTIVE_MAP_NAME = "ActiveMap";

        /// <summary>
        /// A map code is the sheet's three-letter code, the column and the four-digit row:
        /// "MODF0640" is cell F640 of sheet MOD.
        /// </summary>
        private static readonly Regex mapCodePattern = new Regex(@"^([A-Z]{3})([A-Z]{1,2})([0-9]{4})$");

        private static RETScreenWorkbook theRETScreenWorkbook;

        /// <summary>
        /// True once a project was loaded into the workbook.
        /// </summary>
        private bool isProjectLoaded = false;

        private string theFreezeLock = "";

        private RETScreenWorkbook()
        {
        }

        public static RETScreenWorkbook getInstance()
        {
            if (theRETScreenWorkbook == null)
            {
                theRETScreenWorkbook = new RETScreenWorkbook();
            }
            return theRETScreenWorkbook;
        }

        /// <summary>
        /// The program folder (ProgramPath) with its trailing separator.
        /// </summary>
        public static string GetInstallationProgramDir()
        {
            return FileTool.checkPath(RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath).ToString());
        }

        public string getAppRETScreenModelPath()
        {
            return FileTool.getAppDataPath() + STR_MODEL_NAME;
        }

        public string getAppRETScreenModel2007Path()
        {
            return FileTool.getAppDataPath() + STR_MODEL_2007_NAME;
        }

        /// <summary>
        /// The application-data template that fits the installed Excel.
        /// </summary>
        private string getAppRETScreenModelPathForExcel()
        {
            return CommonTool.GetExcelVersion().Equals("Excel 2007") ? getAppRETScreenModel2007Path() : getAppRETScreenModelPath();
        }

        /// <summary>
        /// Opens the workbook ("" opens the RETScreen template) and, when the user has no default
        /// language yet, lets him choose one.
        /// </summary>
        public bool openWorkbook(string sFilePath)
        {
            bool isOpened = ExcelAdapter.getInstance().selectWorkbook(sFilePath.Equals("") ? getAppRETScreenModelPathForExcel() : sFilePath);
            if (isOpened && RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserDefaultLang).ToString().Equals(""))
            {
                Welcome frmWelcome = new Welcome();
                frmWelcome.ShowDialog();
            }
            return isOpened;
        }

        public Excel9.Workbook getWorkbook(string sFilePath)
        {
            ExcelAdapter.getInstance().selectWorkbook(sFilePath);
            return ExcelAdapter.getInstance().getExcelWorkbook();
        }

        public bool ensureExcelIsOpened(string sFilePath)
        {
            return ExcelAdapter.getInstance().selectWorkbook(sFilePath);
        }

        /// <summary>
        /// Turns screen updating, events and calculation off under a lock, and back on only for the
        /// same lock, as ExcelAdapter.changeSettings does for the culture.
        /// </summary>
        public void freezeExcel(string sLockName, bool isFrozen)
        {
            if (ExcelAdapter.getInstance().getExcelApp() == null)
                return;
            if (isFrozen && theFreezeLock.Equals(""))
            {
                theFreezeLock = sLockName;
                ExcelAdapter.getInstance().setScreenUpdating(false);
                ExcelAdapter.getInstance().setEnableEvents(false);
                ExcelAdapter.getInstance().setCalculation(2);
            }
            else if (!isFrozen && theFreezeLock.Equals(sLockName))
            {
                theFreezeLock = "";
                ExcelAdapter.getInstance().setCalculation(0);
                ExcelAdapter.getInstance().setEnableEvents(true);
                ExcelAdapter.getInstance().setScreenUpdating(true);
            }
        }

        /// <summary>
        /// Writes the language into the language cell; the workbook translates itself.
        /// </summary>
        public void translateWorkbook(string sLanguage)
        {
            ExcelAdapter.getInstance().writeValueInWorksheet(START_SHEET,
                CommonTool.changeNumberToExcelColumnName(LANGUAGE_SELECTION_COLUMN) + LANGUAGE_SELECTION_ROW, sLanguage);
        }

        /// <summary>
        /// The value of a named cell of the workbook; "" when there is none.
        /// </summary>
        public string getParameterValue(string sParameterName)
        {
            object oValue = ExcelAdapter.getInstance().readValueOnWorksheet(START_SHEET, sParameterName);
            return oValue == null ? "" : oValue.ToString();
        }

        /// <summary>
        /// The name of the map the workbook uses; "" when unknown.
        /// </summary>
        public string getActiveMap()
        {
            return getParameterValue(STR_ACTIVE_MAP_NAME);
        }

        public bool selectRange(string sCell, string sSheetCode)
        {
            return ExcelAdapter.getInstance().selectRange(sCell, sCell, sSheetCode);
        }

        /// <summary>
        /// True when the workbook has nothing unsaved.
        /// </summary>
        public bool getSavedState()
        {
            return ExcelAdapter.getInstance().getExcelWorkbook() == null || ExcelAdapter.getInstance().getAlreadySavedState();
        }

        public bool getProjectStatus()
        {
            return isProjectLoaded;
        }

        public void setProjectStatus(bool isLoaded)
        {
            isProjectLoaded = isLoaded;
        }

        public void setLastRETFilePath(string sRETPath)
        {
            RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserLastSavedRET, sRETPath);
        }

        /// <summary>
        /// The workbook's macro saves the current project into the .RET file.
        /// </summary>
        public void exportProjectData(string sRETPath)
        {
            ExcelAdapter.getInstance().useExcelFunction("exportProjectData", sRETPath);
        }

        /// <summary>
        /// Saves the workbook as the user's application-data template.
        /// </summary>
        public void SaveInApplicationData()
        {
            Excel9.Workbook workbook = ExcelAdapter.getInstance().getExcelWorkbook();
            if (workbook != null)
            {
                workbook.SaveCopyAs(getAppRETScreenModelPathForExcel());
            }
        }

        /// <summary>
        /// Writes each project value (mapId, unformattedValue, formattedValue) into the cell named
        /// by the map code of the map with that id (id, name, mapCode); formulas are read in R1C1
        /// style. The Loading window shows the progress.
        /// </summary>
        public void importProjectIntoExcel(object[,] pArray, object[,] mArray, Loading frmLoadRunning)
        {
            bool isExcelRunning = ExcelAdapter.getInstance().getExcelApp() != null;
            frmLoadRunning.setMaxValue(pArray.GetLength(0));
            frmLoadRunning.Show();
            if (isExcelRunning)
                ExcelAdapter.getInstance().setReferenceStyle(0);
            for (int i = 0; i < pArray.GetLength(0); i++)
            {
                for (int j = 0; j < mArray.GetLength(0); j++)
                {
                    if (Convert.ToInt64(mArray[j, 0]) == Convert.ToInt64(pArray[i, 0]))
                    {
                        Match mapCode = mapCodePattern.Match(mArray[j, 2].ToString());
                        if (mapCode.Success)
                        {
                            ExcelAdapter.getInstance().writeValueInWorksheet(mapCode.Groups[1].Value,
                                mapCode.Groups[2].Value + Int32.Parse(mapCode.Groups[3].Value), pArray[i, 2]);
                        }
                    }
                }
                frmLoadRunning.increment();
            }
            if (isExcelRunning)
                ExcelAdapter.getInstance().setReferenceStyle(1);
            frmLoadRunning.Close();
        }
    }
}
