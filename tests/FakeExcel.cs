/*
 * Test double for the Excel host (Excel can't run here): an application with one open workbook
 * whose sheets keep the values written to their cells, put into ExcelAdapter as the COM lookup
 * would, so the program's code runs on to the cells and the workbook's events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using My.Excel9.Interop;

namespace Tests
{
    /// <summary>
    /// One object serves as both the Excel application and its Workbooks collection: Workbooks
    /// returns the object itself. Cells is the single store that every sheet's ranges read and
    /// write.
    /// </summary>
    public class FakeExcel : Application, Workbooks
    {
        public readonly FakeWorkbook Workbook;
        /// <summary>
        /// Each key is a sheet's code name, "!" and the address given to get_Range, such as
        /// "INT!F10"; Run adds keys made of "macro " and the macro name.
        /// </summary>
        public readonly Dictionary<string, object> Cells = new Dictionary<string, object>();

        public FakeExcel(string path, params string[] sheetCodes)
        {
            Workbook = new FakeWorkbook(this, path, sheetCodes);
        }

        /// <summary>Gives ExcelAdapter this application, and with openWorkbook its workbook.</summary>
        public void Attach(bool openWorkbook)
        {
            // ExcelAdapter's getInstance is found as a non-public static method and its fields are
            // set directly, so the COM lookup is never reached. Without openWorkbook only
            // theExcelApp is set, and the program must find the workbook through Workbooks.
            System.Type adapterType = typeof(ProjectForm.Program).Assembly.GetType("ProjectForm.Model.Tools.ExcelAdapter");
            object adapter = adapterType.GetMethod("getInstance", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            adapterType.GetField("theExcelApp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(adapter, this);
            if (openWorkbook)
                adapterType.GetField("theExcelWorkbook", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(adapter, Workbook);
        }

        public Workbooks Workbooks { get { return this; } }
        public bool Visible { get; set; }
        public XlReferenceStyle ReferenceStyle { get; set; }
        public bool EnableEvents { get; set; }
        public bool ScreenUpdating { get; set; }
        public XlMousePointer Cursor { get; set; }
        public XlCalculation Calculation { get; set; }
        /// <summary>
        /// Keeps only the first macro argument, under "macro " plus the macro's name, and returns
        /// null.
        /// </summary>
        public object Run(object Macro, object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6,
            object Arg7, object Arg8, object Arg9, object Arg10, object Arg11, object Arg12, object Arg13,
            object Arg14, object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20,
            object Arg21, object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27,
            object Arg28, object Arg29, object Arg30)
        {
            Cells["macro " + Macro] = Arg1;
            return null;
        }

        /// <summary>
        /// There is always exactly one workbook: the indexer ignores Index and returns it for any
        /// value.
        /// </summary>
        int Workbooks.Count { get { return 1; } }
        Workbook Workbooks.this[object Index] { get { return Workbook; } }
        IEnumerator IEnumerable.GetEnumerator() { return new Workbook[] { Workbook }.GetEnumerator(); }
    }

    public class FakeWorkbook : Workbook, Sheets
    {
        readonly FakeExcel excel;
        readonly string path;
        /// <summary>
        /// The sheets keep the order of the sheet codes given. The interface indexer below counts
        /// from 1, as Excel does, so index 1 is Sheets[0].
        /// </summary>
        public readonly List<FakeSheet> Sheets = new List<FakeSheet>();
        public string SavedCopy = "";

        public FakeWorkbook(FakeExcel excel, string path, string[] sheetCodes)
        {
            this.excel = excel;
            this.path = path;
            foreach (string code in sheetCodes)
                Sheets.Add(new FakeSheet(excel, code));
            // A new workbook starts out as saved.
            Saved = true;
        }

        public event WorkbookEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event WorkbookEvents_SheetCalculateEventHandler SheetCalculate;
        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;

        /// <summary>
        /// Each Raise method invokes its event directly, so the program must have subscribed a
        /// handler before one is called.
        /// </summary>
        public void RaiseWindowDeactivate() { WindowDeactivate(null); }
        /// <summary>
        /// The sheet passed is always the first one.
        /// </summary>
        public void RaiseSheetCalculate() { SheetCalculate(Sheets[0]); }
        /// <summary>
        /// Cancel starts as false, and whatever a handler sets is not read back.
        /// </summary>
        public void RaiseBeforeClose() { bool cancel = false; BeforeClose(ref cancel); }

        /// <summary>
        /// For the path "/RETScreen4.xlt", Path gives "/" and Name gives "RETScreen4.xlt".
        /// </summary>
        public string Path { get { return System.IO.Path.GetDirectoryName(path); } }
        public string Name { get { return System.IO.Path.GetFileName(path); } }
        public bool Saved { get; set; }
        public Sheets Worksheets { get { return this; } }
        public Application Application { get { return excel; } }
        public void SaveCopyAs(object Filename) { SavedCopy = (string)Filename; }

        /// <summary>
        /// Inside these members, Sheets refers to the list field, not the interface.
        /// </summary>
        int Sheets.Count { get { return Sheets.Count; } }
        /// <summary>
        /// Index must be a boxed int, so a sheet name as index fails the cast.
        /// </summary>
        object Sheets.this[object Index] { get { return Sheets[(int)Index - 1]; } }
        IEnumerator IEnumerable.GetEnumerator() { return Sheets.GetEnumerator(); }
    }

    public class FakeSheet : Worksheet
    {
        readonly FakeExcel excel;
        readonly string code;

        public FakeSheet(FakeExcel excel, string code)
        {
            this.excel = excel;
            this.code = code;
        }

        public event DocEvents_ChangeEventHandler Change;

        /// <summary>
        /// The range made here has an empty cell address, so only Row and Column tell where the
        /// change happened; its Value key is the code name followed by "!".
        /// </summary>
        public void RaiseChange(int row, int column) { Change(new FakeRange(excel, code, "", row, column)); }

        public string CodeName { get { return code; } }
        public void Activate() { }
        /// <summary>
        /// The address comes from Cell1 alone, cast to string; Cell2 is ignored, and Row and Column
        /// stay 0.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2) { return new FakeRange(excel, code, (string)Cell1, 0, 0); }
    }

    public class FakeRange : Range
    {
        readonly FakeExcel excel;
        readonly string name;

        public FakeRange(FakeExcel excel, string sheet, string cell, int row, int column)
        {
            this.excel = excel;
            name = sheet + "!" + cell;
            Row = row;
            Column = column;
        }

        public object Value
        {
            // An address that was never written reads as null.
            get { object value; return excel.Cells.TryGetValue(name, out value) ? value : null; }
            set { excel.Cells[name] = value; }
        }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public object Activate() { return null; }
    }
}
