/*
 * Loads a stored project into the open workbook and can rewrite its cell formulas for a newer
 * sheet layout first. The public loadProjectIntoExcel opens and translates the workbook, then
 * freezes it for the whole load. The private overload fetches the project data, offers to save
 * unsaved work, and calls importValueLoop only if the user did not cancel. importValueLoop turns
 * the project and map tables into arrays. When the active map equals NEW_MAP_NAME and the project
 * data is not in the old map form, AdjustEnergieModelSheetRows shifts energy model row references
 * by 9 before the arrays go to the workbook.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ProjectForm.Model.Tools;
using ProjectForm.Model.Database;
using ProjectForm.Userforms;
using System.Text.RegularExpressions;

namespace ProjectForm.Model.Data
{
    class DataExtractor
    {
        /// <summary>
        /// importValueLoop compares this with the workbook's active map name to decide whether
        /// formulas need the 9-row shift.
        /// </summary>
        private const String NEW_MAP_NAME = "Public release 2008-12-09";
        /// <summary>
        /// Single shared instance, created lazily by getInstance.
        /// </summary>
        private static DataExtractor theDataExtractor;
    
        private DataExtractor()
        {
        }

        /// <summary>
        /// Returns the same instance on every call, creating it on the first call.
        /// </summary>
        public static DataExtractor getInstance()
        {
            if (theDataExtractor == null)
            {
                theDataExtractor = new DataExtractor();
            }
            return theDataExtractor;
        }

        /* Load the project into the excel file ##########################################*/
        public void loadProjectIntoExcel(Boolean isFromRS1, Boolean isTemplate, String sFilePath, String sProjectId, String sProjectLanguage, String sFormLanguage)
        {
            RETScreenWorkbook.getInstance().ensureExcelIsOpened(sFilePath);
            RETScreenWorkbook.getInstance().translateWorkbook(sFormLanguage);
            // Freeze and unfreeze use the same key, so the whole load runs inside one frozen
            // section, which a failed load ends too.
            RETScreenWorkbook.getInstance().freezeExcel("DataExtractor-LoadProject", true);
            try
            {
                // isTranslating is true when the project language string does not contain the form
                // language, for example project "French - x" with form "English".
                loadProjectIntoExcel(isFromRS1, isTemplate, sFilePath, sProjectId, sProjectLanguage, !sProjectLanguage.Contains(sFormLanguage));
            }
            finally
            {
                RETScreenWorkbook.getInstance().freezeExcel("DataExtractor-LoadProject", false);
            }
        }

        private void loadProjectIntoExcel(Boolean isFromRS1, Boolean isTemplate, String sFilePath, String sProjectId, String sLanguage, Boolean isTranslating)
        {
            Loading frmLoadRunning = new Loading(0);
            // Project data is fetched before the save prompt, so it happens even if the user later
            // cancels.
            DataManager.getInstance().returnCorrespondingDataForProject(sProjectId, isFromRS1, isTemplate, isTranslating);
            RETScreenWorkbook.getInstance().selectRange("D14", RETScreenWorkbook.START_SHEET);

            // save current project?
            Boolean bSavedState = false;

            // The prompt is skipped when the workbook reports itself saved or already holds a
            // loaded project; setProjectStatus(true) below makes the next load skip it.
            if (RETScreenWorkbook.getInstance().getSavedState() || RETScreenWorkbook.getInstance().getProjectStatus())
            {
                bSavedState = true;
            }
            else
            {
                // Yes saves and then loads, No loads without saving, and Cancel (or closing the
                // save dialog) leaves bSavedState false so nothing is imported.
                DialogResult frmResult = MessageBox.Show(LanguageTool.translateWordWithId("saveChanges") + "?", LanguageTool.translateWordWithId("ToolbarName"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (frmResult == DialogResult.Yes)
                {
                    RETScreenWorkbook.getInstance().ensureExcelIsOpened(sFilePath);

                    String sUserVersionFilePath = (String)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserLastSavedRET);
                    String sInitialFileName;
                    // The dialog starts from the last saved path read from the registry, or from
                    // the cleaned project name plus ".ret" when that path is empty.
                    if (sUserVersionFilePath == "") sInitialFileName = FileTool.CleanFilename(RETScreenWorkbook.getInstance().getParameterValue("ProjectName") + ".ret");
                    else sInitialFileName = sUserVersionFilePath;

                    SaveFileDialog svfFile = new SaveFileDialog();
                    svfFile.FileName = sInitialFileName;
                    svfFile.DefaultExt = "ret";
                    svfFile.AddExtension = true;
                    svfFile.CheckPathExists = false;
                    svfFile.CheckFileExists = false;
                    svfFile.OverwritePrompt = false;
                    frmResult = svfFile.ShowDialog();
                    String sPath = svfFile.FileName;
                    svfFile.Dispose();
                    // Only a confirmed dialog exports the data and records the path; cancelling
                    // the dialog aborts the load like Cancel.
                    if (frmResult == DialogResult.OK)
                    {
                        RETScreenWorkbook.getInstance().exportProjectData(sPath);
                        RETScreenWorkbook.getInstance().setLastRETFilePath(sPath);
                        bSavedState = true;
                    }
                    else bSavedState = false;
                }
                else if (frmResult == DialogResult.No) bSavedState = true;
                else bSavedState = false;
            }

            // load the right project
            if (bSavedState)
            {
                // The project id is written to the registry only when the load goes ahead.
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserLastProjectID, sProjectId);
                importValueLoop(frmLoadRunning, isFromRS1, sLanguage);
                RETScreenWorkbook.getInstance().setProjectStatus(true);
            }

            // Runs whether or not the project was loaded, so the same cell is selected in both
            // cases.
            RETScreenWorkbook.getInstance().selectRange("D14", RETScreenWorkbook.START_SHEET);
        }

        public void importValueLoop(Loading frmLoadRunning, Boolean isFromRS1, String sLanguage)
        {
            // Project values come from either data set, but the map table below is always read
            // from the RS1 data set.
            DataSet pds = ( isFromRS1 ? DBManager.getInstance().getRS1DataSet() : DBManager.getInstance().getRETDataSet());
            DataTable dtbCompleteProjectData = pds.Tables[DataManager.STR_COMPLETE_PROJECT_DATA];
            DataTable dtbCompleteMapData = DBManager.getInstance().getRS1DataSet().Tables[DataManager.STR_COMPLETE_MAP_DATA];

            object[,] pArray;
            object[,] mArray;

            String[] splittedLanguage = sLanguage.Split('-');
            // Only the part before the first '-' is used, so "English - x" gives "English".
            String sLanguageToUse = splittedLanguage[0].Trim();
            
            //Dividing the data from the 2 tables in two different arrays
		    pArray = CommonTool.convertToArray(dtbCompleteProjectData);
		    mArray = CommonTool.convertToArray(dtbCompleteMapData);
            // Non-RS1 projects are translated into their own language unless it is English,
            // compared without case.
            if (!isFromRS1 && !(sLanguageToUse.ToLower().Equals("english")))
                RETScreenWorkbook.getInstance().translateWorkbook(sLanguageToUse);
            
            // oldMap is true when the value at row 0, column 1 has no lowercase letters, since
            // upper-casing leaves it unchanged; only mixed-case data on the new map gets its rows
            // shifted.
            Boolean oldMap = pArray[0, 1].ToString().ToUpper().Equals(pArray[0, 1].ToString(), StringComparison.CurrentCulture);
            //Adjust the energy model rows only when we have the new map, the project opened is from RS2 and the map matches
            if (RETScreenWorkbook.getInstance().getActiveMap() == NEW_MAP_NAME && !oldMap)
                AdjustEnergieModelSheetRows(dtbCompleteMapData, pArray);

            // Receives the arrays after any formula rewrite, so shifted formulas are what reach
            // the sheets.
            RETScreenWorkbook.getInstance().importProjectIntoExcel(pArray, mArray, frmLoadRunning);
        }

        /// <summary>
        /// Walks every project row (column 0 holds the id, column 2 an R1C1 formula) and rewrites
        /// relative row offsets so they still point at the same cells after 9 rows were inserted at
        /// row 640 of the energy model sheet.
        /// </summary>
        private void AdjustEnergieModelSheetRows(DataTable mapDataTable, object[,] projectDataArray)
        {
            // The matches look like "!RC[n]", "!" up to the next "C", "R[" up to the next "C", or
            // "RC[n]"; numPatternNeg then pulls the first signed number from a match.
            Regex pattern = new Regex(@"!RC\[(.*?)\]|\!(.*?)C|R\[(.*?)C|RC\[(.*?)\]");
            Regex numPattern = new Regex(@"[0-9]{4}");
            Regex bookPattern = new Regex(@"[A-Z]{3}");
            Regex numPatternNeg = new Regex(@"-[0-9]+|[0-9]+");
            String sFormulaString;
            String sSheetName = (String)ExcelAdapter.getInstance().useExcelFunction("getL", "energyModel");
            // Matches references to the sheet named by useExcelFunction with getL, written with a
            // trailing space inside the quotes.
            Regex externalSheetRegex = new Regex("'" + sSheetName + " '\\!(.*?)C");
            String sIdFormula = "";
            int iId;
            int offsetRow = 0;
            int offsetCol = 0;
            DataRow dRow;
            String bookmarkNum = "";
            String bookmark = "";
            MatchCollection mc;
            Boolean testError = false;
            // offsetRow and testError are reset for each project row and again after each rewrite.
            for (int i = 0; i < projectDataArray.GetLength(0); i++)
            {
                offsetRow = 0;
                testError = false;
                sFormulaString = (String)projectDataArray.GetValue(i, 2);
                iId = (int)projectDataArray.GetValue(i, 0);
                if (iId > 0)
                {
                    // For ids above zero, the map row with that id gives the cell's row number
                    // (the first four digits) and its bookmark (the first three capitals); other
                    // rows keep the values from the last row with a positive id.
                    dRow = (DataRow)mapDataTable.Select("id = '" + iId + "'").GetValue(0);
                    sIdFormula = numPattern.Match(dRow.ItemArray.GetValue(2).ToString()).Value;
                    bookmark = bookPattern.Match(dRow.ItemArray.GetValue(2).ToString()).Value;
                }
                //If the cell is in the energy model sheet, adjust it since we have a new row inserted
                if (bookmark.Equals("MOD") && Int32.Parse(sIdFormula) >= 640)
                {
                    // Cells on the MOD bookmark at row 640 or below are handled here: their own
                    // position moved down by 9.
                    mc = pattern.Matches(sFormulaString);
                    //Adjust the formula if it contains a reference(s) to the energymodnel sheet i.e. it has the format !R[-Number], !R[-Number]CNumber
                    foreach (Match op in mc)
                    {
                        if ((new Regex(@"R\[")).IsMatch(op.Value))
                        {
                            // offsetRow becomes the relative row of an "R[" match, e.g. "!R[5]C"
                            // gives 5.
                            offsetRow = Int32.Parse(numPatternNeg.Match(op.Value).Value);
                        }
                        if ((new Regex(@"!")).IsMatch(op.Value))
                        {
                            // A match with "!" always has 9 subtracted; "!R[5]C" becomes
                            // "!R[-4]C". In "!R[5]C[2]" only "!R[5]C" is matched, so the "[2]"
                            // after it stays in place.
                            offsetRow -= 9; 
                            if ((new Regex(@"R\[")).IsMatch(op.Value))
                            {
                                sFormulaString = sFormulaString.Replace(op.Value, "!R[" + offsetRow.ToString() + "]C");
                            }
                            else
                            {
                                try
                                {
                                    // With no "R[" part, a parse failure means the match holds no
                                    // number, so only "R[-9]C" is written.
                                    offsetCol = Int32.Parse(numPatternNeg.Match(op.Value).Value);
                                }
                                catch
                                {
                                    testError = true;
                                }
                                if (testError)
                                    sFormulaString = sFormulaString.Replace(op.Value, "!R[-" + 9.ToString() + "]C");
                                else
                                    sFormulaString = sFormulaString.Replace(op.Value, "!R[-" + 9.ToString() + "]C[" + offsetCol + "]");
                            }
                            // string.Replace rewrites every occurrence of the matched text in the
                            // formula, not only the current match.
                            projectDataArray[i, 2] = sFormulaString;
                            offsetRow = 0;
                            testError = false;
                        }
                        //Else adjust normally (9 lines are added right before line 640)
                        else if (Int32.Parse(sIdFormula) + offsetRow < 640)
						{
                            // Same-sheet references whose target lies above row 640 gain 9 rows of
                            // distance: a cell at 645 using R[-10]C (target 635) becomes R[-19]C.
                            offsetRow -= 9;
                            if ((new Regex(@"R\[")).IsMatch(op.Value))
                            {
                                sFormulaString = sFormulaString.Replace(op.Value, "R[" + offsetRow.ToString() + "]C");
                            }
                            else
                            {
                                try
                                {
                                    offsetCol = Int32.Parse(numPatternNeg.Match(op.Value).Value);
                                }
                                catch
                                {
                                    testError = true;
                                }
                                if (testError)
                                    sFormulaString = sFormulaString.Replace(op.Value, "R[-" + 9.ToString() + "]C");
                                else
                                    sFormulaString = sFormulaString.Replace(op.Value, "R[-" + 9.ToString() + "]C[" + offsetCol + "]");
                            }
                            projectDataArray[i, 2] = sFormulaString;
                            offsetRow = 0;
                            testError = false;
                        }
                    }
                }
                //If content of cell is referencing Energy Model sheet and cell is in energy model sheet, increment row
                else if (externalSheetRegex.IsMatch(sFormulaString))
                {
                    // Cells outside the shifted block that point into the energy model sheet get 9
                    // more rows when the target is at row 640 or below.
                    MatchCollection externalReferences = externalSheetRegex.Matches(sFormulaString);
                    foreach (Match reference in externalReferences)
                    {
                        // A same-row reference such as "!RC" has no offset, so one left over from
                        // an earlier reference is not used for it.
                        if ((new Regex(@"R\[")).IsMatch(reference.Value))
                        {
                            offsetRow = Int32.Parse(numPatternNeg.Match(reference.Value).Value);
                        }
                        else
                            offsetRow = 0;
                        // Example: a cell at row 600 with R[50]C targets 650, so it becomes
                        // R[59]C; R[30]C targets 630 and is left unchanged.
                        if (Int32.Parse(sIdFormula) + offsetRow >= 640)
                        {
                            offsetRow += 9;
                            if ((new Regex(@"R\[")).IsMatch(reference.Value))
                            {
                                sFormulaString = sFormulaString.Replace(reference.Value, "'" + sSheetName + " '!R[" + offsetRow.ToString() + "]C");
                            }
                            else
                            {
                                try
                                {
                                    offsetCol = Int32.Parse(numPatternNeg.Match(reference.Value).Value);
                                }
                                catch
                                {
                                    testError = true;
                                }
                                // Without an "R[" part the offset written is R[9], with the column
                                // number kept when one could be parsed.
                                if (testError)
                                    sFormulaString = sFormulaString.Replace(reference.Value, "'" + sSheetName + " '!R[" + 9.ToString() + "]C");
                                else
                                    sFormulaString = sFormulaString.Replace(reference.Value, "'" + sSheetName + " '!R[" + 9.ToString() + "]C[" + offsetCol + "]");
                            }
                            projectDataArray[i, 2] = sFormulaString;
                            offsetRow = 0;
                            testError = false;
                        }
                    }
                }
            }
        }

        /* Checks the first character of the unformattedValue to determine how to parse the formatted value */
        private Object setOriginalType(String sUnformattedValue, String sFormattedValue)
        {
            /* Either we have a string, and we've parsed it as-is, or we have to do the extra work inside the switch */
            if (sUnformattedValue.Length > 1)
            {
                // The first character tags the type; long, double, DateTime and bool values are
                // parsed from the formatted text and throw if it does not parse. One-character or
                // untagged values come back as the formatted string.
                switch (sUnformattedValue.Substring(0, 1))
                {
                    case "I": return long.Parse(sFormattedValue);
                    case "F": return double.Parse(sFormattedValue);
                    case "D": return DateTime.Parse(sFormattedValue);
                    case "B": return bool.Parse(sFormattedValue);
                    //Note: At the moment, X will never fall in the default - it may if we use the Type enumeration to find the type of the value, but this is less advantageous
                    case "X": return sFormattedValue ;
                    case "S": return sFormattedValue;
                }
            }
            return sFormattedValue;
        }

        /// <summary>
        /// Binary search for the row whose sColumnToCheck value, parsed as an int, equals
        /// iValueToFind; the rows must be sorted ascending by that column. Returns null when
        /// nothing matches or the table is empty.
        /// </summary>
        private DataRow quickFind(int iValueToFind, DataTable dttTable, String sColumnToCheck)
        {
            int start, end, pos, candidatePos;
            Boolean isFound = false;
            DataRow candidateRow = null ;
            isFound = false;
            start = 0;
            end = dttTable.Rows.Count - 1;
            pos = (start + end) / 2;

            // isFound turns true once a match is found, which ends the loop; the loop
            // also ends when start passes end.
            while (!isFound && (start <= end))
            {
                candidatePos = Int32.Parse(dttTable.Rows[pos][sColumnToCheck].ToString() );
                if (candidatePos == iValueToFind) 
                {
                    candidateRow = dttTable.Rows[pos]; 
                    isFound = true; 
                } 
                else if (candidatePos > iValueToFind)
                {
                    end = pos - 1;
                }
                else
                {
                    start = pos + 1;
                }
                // The midpoint is recomputed after each halving; for 10 rows the first probe is
                // row 4.
                pos = (start + end) / 2;
            } 
            return candidateRow;
        }
    }
}
