/*
 * The rest of the controller: with -f, the workbook's events reach the controller's handlers.
 */
using ProjectForm.Model.Tools;
using Excel9 = My.Excel9.Interop;

namespace ProjectForm.Controlor
{
    partial class Retscreen
    {
        /// <summary>
        /// Connects the workbook's window deactivation, recalculation and closing, and the changes
        /// of the start sheet, where the language cell is.
        /// </summary>
        private void addWorkbookEventHandler(Excel9.Workbook workbook)
        {
            workbook.WindowDeactivate += new Excel9.WorkbookEvents_WindowDeactivateEventHandler(workbook_WindowDeactivate);
            workbook.SheetCalculate += new Excel9.WorkbookEvents_SheetCalculateEventHandler(workbook_SheetCalculate);
            workbook.BeforeClose += new Excel9.WorkbookEvents_BeforeCloseEventHandler(xlWorkbook_BeforeClose);
            ExcelAdapter.getInstance().getWorksheet(RETScreenWorkbook.START_SHEET).Change += new Excel9.DocEvents_ChangeEventHandler(Retscreen_Change);
        }
    }
}
