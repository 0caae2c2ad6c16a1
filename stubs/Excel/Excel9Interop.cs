/*
 * Stand-in for the Excel interop types (My.Excel9.Interop). Excel is the host program this
 * application drives through COM; it can't run here and Mono has no COM, so nothing implements
 * these interfaces: they are declared as the interop declares them, with only the members the code
 * calls, so that the code up to ExcelAdapter compiles and runs.
 */
using System.Collections;

namespace My.Excel9.Interop
{
    /// <summary>
    /// Declares Excel's object model only as interfaces, enums and event delegates, so nothing here
    /// opens a workbook or raises an event. The enums carry Excel's own numeric constants, as the
    /// real interop does. Workbook and Worksheet get their events from the two event interfaces,
    /// where handlers are added.
    /// </summary>
    public enum XlReferenceStyle { xlR1C1 = -4150, xlA1 = 1 }

    public enum XlMousePointer { xlDefault = -4143, xlIBeam = 3, xlNorthwestArrow = 1, xlWait = 2 }

    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationSemiautomatic = 2, xlCalculationManual = -4135 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        XlReferenceStyle ReferenceStyle { get; set; }
        bool EnableEvents { get; set; }
        bool ScreenUpdating { get; set; }
        XlMousePointer Cursor { get; set; }
        XlCalculation Calculation { get; set; }
        object Run(object Macro, object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6,
            object Arg7, object Arg8, object Arg9, object Arg10, object Arg11, object Arg12, object Arg13,
            object Arg14, object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20,
            object Arg21, object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27,
            object Arg28, object Arg29, object Arg30);
    }

    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        Workbook this[object Index] { get; }
    }

    public delegate void WorkbookEvents_WindowDeactivateEventHandler(Window Wn);
    public delegate void WorkbookEvents_SheetCalculateEventHandler(object Sh);
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
    public delegate void DocEvents_ChangeEventHandler(Range Target);

    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_WindowDeactivateEventHandler WindowDeactivate;
        event WorkbookEvents_SheetCalculateEventHandler SheetCalculate;
        event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
    }

    public interface Workbook : WorkbookEvents_Event
    {
        string Path { get; }
        string Name { get; }
        bool Saved { get; set; }
        Sheets Worksheets { get; }
        Application Application { get; }
        void SaveCopyAs(object Filename);
    }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public interface DocEvents_Event
    {
        event DocEvents_ChangeEventHandler Change;
    }

    public interface Worksheet : DocEvents_Event
    {
        string CodeName { get; }
        void Activate();
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        object Value { get; set; }
        int Row { get; }
        int Column { get; }
        object Activate();
    }

    public interface Window
    {
    }
}
