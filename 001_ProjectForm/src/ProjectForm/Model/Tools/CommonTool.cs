/*
 * Gathers static helpers for moving table data into spreadsheet form. They turn a column number
 * into its letter name, test whether a value converts to a number, pull the text inside
 * parentheses from a tag, and copy a DataTable into a 2-D array. They also name the installed
 * Excel release from the version of its executable, which is found through RETScreenRegistry. The
 * helpers share no state, and the lazily created instance holds none.
 */
namespace ProjectForm.Model.Tools {
    using System;
    using System.Data;

    class CommonTool {        
		private static CommonTool theInstance;

		private CommonTool() {}

		public static CommonTool getInstance() {
			if(theInstance == null) {
				theInstance = new CommonTool();
			}
			return theInstance;
		}

		public static string changeNumberToExcelColumnName(int iColumn) {
			string sFirstColumn = "";
			string sSecondColumn = "";

			// 65 is 'A' in ASCII: for column 28, (27 % 26) + 65 gives 'B' and 27 / 26 + 64 gives
			// 'A', so the result is "AB"; columns 1 to 26 get a single letter.
			sSecondColumn = ((char)(((iColumn - 1) % 26) + 65)) + "";
			if ((iColumn - 1) >= 26) {
				sFirstColumn = ((char)(((iColumn - 1) / 26) + 64)) + "";
			}

			return sFirstColumn + sSecondColumn;
		}

		public static bool isNumeric(object oValue) {
			try {
				Convert.ToDouble(oValue);
				return true;
			} catch (Exception) {
				return false;
			}

		}

		public static string extractIdFromTag(string sTag) {
			// For "Pump (42)" the text after the first "(" is "42)", and cutting it at the first
			// ")" leaves "42"; a tag lacking either bracket gives an empty string.
			if ((sTag.Contains("(") && sTag.Contains(")"))) {
                string substr = sTag.Split('(')[1];
                return substr.Split(')')[0];
			} else {
				return "";
			}
		}

		/// <summary> 
		/// Convert a datatable to a two dimensions array. 
		/// </summary> 
		public static object[,] convertToArray(DataTable dttTemp) {
			int iRowCounter = 0;
			// Sized rows by columns, so each DataRow becomes one array row in enumeration order;
			// an empty table gives a zero-length array.
			object[,] aoTemp = new object[dttTemp.Rows.Count, dttTemp.Columns.Count];
			foreach (DataRow value in dttTemp.Rows) {
				//row as a array 
				for (int iCounter = 0; iCounter <= (dttTemp.Columns.Count - 1); iCounter++) {
					object oValue = value[iCounter];
					aoTemp[iRowCounter, iCounter] = oValue;
				}
				iRowCounter++;
			}

			return aoTemp;
		}

		public static string GetExcelVersion() {
			string sExcelApp = "";
			try {
				// The machine-wide App Paths entry is tried first and the per-user one only when
				// that gives an empty string; a read failure is swallowed and leaves the string
				// empty.
				sExcelApp = RETScreenRegistry.ReadRSKey(RETScreenRegKey.ExcelMachineInstallPath).ToString();
			} catch (Exception) {
            }
            if(sExcelApp.Equals("")){
                try {
				    sExcelApp = RETScreenRegistry.ReadRSKey(RETScreenRegKey.ExcelUserInstallPath).ToString();
			    } catch (Exception) {
                }
            }

			string sExcelVersion = "";

			if (!sExcelApp.Equals("")) {
				try {
					System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(sExcelApp);

					// Maps the file's major version to a release name, with 12 and 13 both giving
					// Excel 2007; an unlisted version, an unreadable file or a missing path gives
					// "N/A".
					switch (versionInfo.FileMajorPart) {
						case 14:
							sExcelVersion = "Excel 2010";
							break;
						case 13:
							sExcelVersion = "Excel 2007";
							break;
						case 12:
							sExcelVersion = "Excel 2007";
							break;
						case 11:
							sExcelVersion = "Excel 2003";
							break;
						case 10:
							sExcelVersion = "Excel XP";
							break;
						case 9:
							sExcelVersion = "Excel 2000";
							break;
						case 8:
							sExcelVersion = "Excel 97";
							break;
						case 7:
							sExcelVersion = "Excel 95";
							break;
						default:
							sExcelVersion = "N/A";
							break;
					}
				} catch (Exception) {
					sExcelVersion = "N/A";
				}
			} else {
				sExcelVersion = "N/A";
			}

			return sExcelVersion;
		}
	}
}
