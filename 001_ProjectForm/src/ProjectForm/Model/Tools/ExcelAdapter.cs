/*
 * Drives one Excel instance over COM. It either attaches to an instance that is already running,
 * or launches the document and polls the process list and the Running Object Table until the COM
 * server appears. If that fails, it launches EXCEL.EXE from an install path read from the
 * registry. selectWorkbook then fixes the current workbook, and worksheet lookups by code name,
 * cell reads and writes, macro calls and saved-state checks all go through it. One shared instance
 * from getInstance holds the application, the workbook and a named culture lock; most Excel calls
 * are bracketed by changeSettings lock and unlock, which switch the thread to en-US and back.
 */
namespace ProjectForm.Model.Tools
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Excel9 = My.Excel9.Interop;
    using Microsoft.Win32;
    using System.Windows.Forms;
    using My.Excel9.Interop;

    internal class ExcelAdapter
    {
        /// <summary>
        /// ProgID used both to attach to a running instance through GetActiveObject and to look up
        /// the class GUID that IsExcelCOMServerReady searches the Running Object Table for.
        /// </summary>
        private const string EXCELAPP_CLSID = "Excel.Application";
        private const string EXCEL_WINDOWCLASS_NAME = "XLMAIN";
        /// <summary>
        /// Process name counted by CountExcelProcess while WaitForProcess waits for the launched
        /// application to appear.
        /// </summary>
        internal const string EXCEL_PROCESS_NAME = "Excel"; 
        /// <summary>
        /// Wall-clock budget for WaitForProcess; once more than 10000 ms have passed since it
        /// started, it throws.
        /// </summary>
        private const long PROCESS_START_DELAY = 10000; // ms

        /// <summary>
        /// Creates the bind context from which IsExcelCOMServerReady obtains the Running Object
        /// Table.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(uint reserved, out IBindCtx ppbc);


        /// <summary>
        /// Set only when isApplicationRunning attaches to a running instance and null until then;
        /// every member that touches the application depends on it.
        /// </summary>
        private Excel9.Application theExcelApp = null;
        
        /// <summary>
        /// Workbook chosen by selectWorkbook; the worksheet, range, saved-state and macro members
        /// all read through it.
        /// </summary>
        private Excel9.Workbook theExcelWorkbook = null;

        /// <summary>
        /// Becomes true once an attach succeeds, after which certifyExcelIsOpen skips its waiting
        /// loop.
        /// </summary>
        private bool isExcelWasAlreadyOpened = false;
		
		/// <summary>
		/// Shared instance handed out by getInstance and created on its first call.
		/// </summary>
		private static ExcelAdapter theExcelAdapter = null;
		
		/// <summary>
		/// Culture of the constructing thread, put back whenever the lock is released or cleared.
		/// </summary>
		private System.Globalization.CultureInfo theOldCulture = null;
		
		/// <summary>
		/// Fixed en-US culture installed while a lock is held, so that Excel calls run under one
		/// known culture.
		/// </summary>
		private System.Globalization.CultureInfo theTemporaryCulture = null;
		
		/// <summary>
		/// Name of the current lock holder; an empty string means no one holds it and the original
		/// culture is in effect.
		/// </summary>
		private string theRegionalSettingsLock = "";



        internal ExcelAdapter()
        {
            theOldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            theTemporaryCulture = new System.Globalization.CultureInfo("en-US");
        }

        /// <summary>
        /// Puts the captured culture back on the thread that runs the finalizer and drops the
        /// application reference.
        /// </summary>
        ~ExcelAdapter()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = theOldCulture;
            theExcelApp = null;
        }

        /// <summary>
        /// Creates the shared instance lazily; later calls return the same object, so all callers
        /// share one application, one workbook and one lock.
        /// </summary>
        internal static ExcelAdapter getInstance()
        {
            if (theExcelAdapter == null)
            {
                theExcelAdapter = new ExcelAdapter();
            }
            return theExcelAdapter;
        }

        /// <summary>
        /// Lock keyed by name around the thread culture. The first non-empty name to lock switches
        /// the thread to en-US, and only a release with that same name restores the original
        /// culture. Calls made under any other name while the lock is held are ignored, so nested
        /// helpers (for example isApplicationRunning inside selectWorkbook) neither switch nor
        /// restore the culture.
        /// </summary>
        internal void changeSettings(string LockName, bool isLocked)
        {
            if (!LockName.Equals(""))
            {
                if (theRegionalSettingsLock.Equals(""))
                {
                    if (isLocked)
                    {
                        theRegionalSettingsLock = LockName;
                        System.Threading.Thread.CurrentThread.CurrentCulture = theTemporaryCulture;
                    }
                }
                else if (!theRegionalSettingsLock.Equals(""))
                {
                    if (theRegionalSettingsLock.Equals(LockName))
                    {
                        if (!isLocked)
                        {
                            theRegionalSettingsLock = "";
                            System.Threading.Thread.CurrentThread.CurrentCulture = theOldCulture;
                        }
                    }
                }
            }
            else
            {
                // An empty name clears the lock and restores the culture whatever isLocked is;
                // certifyExcelIsOpen uses this before it throws.
                theRegionalSettingsLock = "";
                System.Threading.Thread.CurrentThread.CurrentCulture = theOldCulture;
            }
        }

        /// <summary>
        /// Attaches to an Excel instance already registered with COM and caches it. Once attached,
        /// later calls return true without contacting Excel again. Any failure of GetActiveObject,
        /// such as no instance running, gives false.
        /// </summary>
        internal bool isApplicationRunning()
        {
            bool isOpened = false;
            changeSettings("ExcelAdapter-ApplicationRunning", true);
			if (theExcelApp == null)
            {
                try
                {
                    theExcelApp = (Excel9.Application)Marshal.GetActiveObject(EXCELAPP_CLSID);
                    // Recording the attach here ends certifyExcelIsOpen's waiting loop the next
                    // time it checks.
                    isExcelWasAlreadyOpened = true;
                    isOpened = true;
                }
                catch (Exception)
                {
                    isOpened = false;
                }
            }
            else
            {
                isOpened = true;
            }
            changeSettings("ExcelAdapter-ApplicationRunning", false);
            return isOpened;
        }

        /// <summary>
        /// Count the number of existing Excel process
        /// </summary>
        /// <returns>Total count of process</returns>
        public static int CountExcelProcess()
        {
            // With no matching process the returned array is empty, so the result is 0.
            Process[] p = Process.GetProcessesByName(EXCEL_PROCESS_NAME);
            if (p != null)
                return p.Length;
            return 0;
        }

        /// <summary>
        /// Block the process until Excel COM server is ready
        /// </summary>
        private static void WaitForProcess()
        {
            // The sleep grows by 10 ms each round (10, 20, 30 ms and so on), so about 150 ms have
            // passed after five rounds; the loop throws once the wall-clock total exceeds
            // PROCESS_START_DELAY.
            int nbrTempsIteration = 10;
            bool isProcessOpenned = false;
            System.DateTime depart = System.DateTime.Now;
            while (true)
            {
                if ((System.DateTime.Now - depart).TotalMilliseconds > PROCESS_START_DELAY)
                {
                    throw new Exception("Spreadsheet application do not response.");
                }
                
                // The process count is checked only until a process has been seen; after that,
                // each round only polls the COM server.
                if (!isProcessOpenned)
                {
                    if (CountExcelProcess() > 0)
                        isProcessOpenned = true;
                }

                // Returns as soon as a process exists and the Excel class GUID appears in the
                // Running Object Table.
                if (isProcessOpenned && IsExcelCOMServerReady())
                            return;

                System.Threading.Thread.Sleep(nbrTempsIteration);
                nbrTempsIteration += 10;
            }
        }

        /// <summary>
        /// Class GUID registered for the ProgID; a missing registration surfaces as a plain
        /// Exception that carries an install message.
        /// </summary>
        private static Guid GUID
        {
            get
            {
                try
                {
                    // throwOnError: an unregistered ProgID throws COMException instead of giving null.
                    Type typeXLS = Type.GetTypeFromProgID(ExcelAdapter.EXCELAPP_CLSID, true);
                    return typeXLS.GUID;
                }
                catch (COMException)
                {
                    throw new Exception("Request spreadsheet application is not properly install on the local machine.");
                }
            }
        }

        /// <summary>
        /// Walks the Running Object Table one moniker at a time and reports whether any display
        /// name contains the Excel class GUID. Next returns 0 while it hands back a moniker, and
        /// any other result ends the walk.
        /// </summary>
        private static bool IsExcelCOMServerReady()
        {
            IBindCtx pbc = null;
            ExcelAdapter.CreateBindCtx(0, out pbc);

            IRunningObjectTable lrot;
            pbc.GetRunningObjectTable(out lrot);

            IEnumMoniker lenumMoniker;
            lrot.EnumRunning(out lenumMoniker);

            int count = 0;
            IMoniker[] tmpMonikers = new IMoniker[1];
            IntPtr tmpPtr=IntPtr.Zero;
            string strDisplayName = "";
            bool objectFound = false;
            // Upper-casing both sides makes the hex letters of the GUID match whatever case the
            // display name uses.
            string guidExcel = GUID.ToString().ToUpper();

            do
            {
                count = lenumMoniker.Next(1, tmpMonikers, tmpPtr);
                if (count == 0)
                {
                    tmpMonikers[0].GetDisplayName(pbc, null, out strDisplayName);
                    if (strDisplayName.ToUpper().Contains(guidExcel))
                        objectFound = true; 
                }
            }
            while (!objectFound && count == 0);
            return objectFound;
        }

        /// <summary>
        /// Launches the document path, quoted if it isn't already, as the process file name, waits
        /// for the COM server, then attaches. If the attach fails, or the launch or the wait throws
        /// (for example on the 10-second timeout), it falls back to certifyExcelIsOpen, which can
        /// itself throw ExcelNotLoadingException.
        /// </summary>
        private bool openExcel(string path)
        {
            Process p = null;
            try
            {
                p = new Process();
                p.StartInfo.FileName = (path.StartsWith("\"") ? path : "\"" + path + "\"");
                p.Start();
                WaitForProcess();
                if (isApplicationRunning())
                {
                    return true;
                }
                return certifyExcelIsOpen(path);
            }
            catch (Exception)
            {
                return certifyExcelIsOpen(path);
            }
            finally
            {
                if (p != null)
                {
                    // Disposing only releases the Process object's handle; the launched
                    // application keeps running.
                    p.Dispose();
                }
            }
        }

        /// <summary>
        /// Launches an explicit executable with arguments, for certifyExcelIsOpen. Unlike the
        /// one-argument overload it has no fallback: a timeout or any other exception gives false.
        /// </summary>
        private bool openExcel(string filename, string arguments)
        {
            Process p = null;
            try
            {
                p = new Process();

                p.StartInfo.FileName = filename;
                p.StartInfo.Arguments = arguments;
                p.Start();

                WaitForProcess();

                if (isApplicationRunning())
                    return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the version search at 12, the highest version whose install-path key is read
        /// here.
        /// </summary>
        private bool certifyExcelIsOpen(string path)
        {
            return certifyExcelIsOpen(path, 12);
        }

        /// <summary>
        /// Walks the versions downward from the given one. A version whose install-path key throws
        /// or reads empty is skipped for version - 1, and reaching 8 gives false. For example, with
        /// no keys for 12 and 11 but one for 10, the code works with version 10's path.
        /// </summary>
        private bool certifyExcelIsOpen(string path, int version)
        {
            string sPath = "";
            int count = 0;
            if (version == 8)
                return false;
            try
            {
                switch (version)
                {
                    case 12: sPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.Excel12InstallPath).ToString(); break;
                    case 11: sPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.Excel11InstallPath).ToString(); break;
                    case 10: sPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.Excel10InstallPath).ToString(); break;
                    case 9: sPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.Excel9InstallPath).ToString(); break;
                    // Any version above 12 reads the version 12 key.
                    default: sPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.Excel12InstallPath).ToString(); break;
                }
            }
            catch (Exception)
            {
                return certifyExcelIsOpen(path, version - 1);
            }
            if (!sPath.Equals(""))
            {
                // Waits up to five rounds of 5 s, 25 s in all, for an attach; the loop is skipped
                // entirely once an attach has ever succeeded.
                while (!isApplicationRunning() && count < 5 && !isExcelWasAlreadyOpened)
                {
                    System.Threading.Thread.Sleep(5000);
                    count++;
                    if (count == 5)
                    {
                        if (!isApplicationRunning())
                        {
                            // For the path C:\x\a.xlt this launches "<install dir>\EXCEL.EXE" with
                            // the arguments /t "C:\x\a.xlt"; for any other extension only the
                            // quoted path is passed.
                            openExcel("\"" + (sPath.EndsWith("\\") ? sPath : sPath + "\\") + "EXCEL.EXE\"", (path.ToLower().EndsWith(".xlt") ? "/t " : "") + (path.StartsWith("\"") ? path : "\"" + path + "\""));
                        }
                    }
                }
                // Still no attach after the wait, so the exception names the version whose install
                // path was used.
                if (!isApplicationRunning())
                {
                    // The exception leaves the caller's culture section, so the lock it holds is
                    // released here.
                    changeSettings("", false);
                    throw new ExcelNotLoadingException(version);
                }
                return true;
            }
            // An empty install path also moves on to the next older version.
            return certifyExcelIsOpen(path, version - 1);
        }

        /// <summary>
        /// Makes the given file the current workbook and returns whether that worked. A normal
        /// workbook is first looked for among the open workbooks by its full path. A template (.xlt
        /// or .xltm), or a workbook not found that way, goes through openExcel and is then located
        /// by name with findCorrectWorkbook. The culture lock is held under this method's name for
        /// the whole call, and ExcelNotLoadingException from the launch path reaches the caller.
        /// </summary>
        internal bool selectWorkbook(string sFilePath)
        {
            bool isWorkbookOpened = false;
            // The -10 sentinel stays only when no index search runs; findCorrectWorkbook's result
            // replaces it otherwise.
            int iIndexOfExcelWorkbook = -10;
            ErrorHandler.getInstance().addMessageSpecification("-----------------------------------------------------------------------------------------------------------");
            ErrorHandler.getInstance().addMessageSpecification("Select Workbook");
            ErrorHandler.getInstance().addMessageSpecification("1 parameter : The file path : \"" + sFilePath + "\"");
            ErrorHandler.getInstance().addMessageSpecification("-----------------------------------------------------------------------------------------------------------");
            ErrorHandler.getInstance().addMessageSpecification("Check point 01 -> Change the culture info to set it to EN-US to avoid any problem");
            changeSettings("ExcelAdapter-GetWorkbook", true);


            ErrorHandler.getInstance().addMessageSpecification("Check point 02 -> Condition if the file sent is different from empty");
            if (!sFilePath.Equals(""))
            {
                ErrorHandler.getInstance().addMessageSpecification("Check point 03 -> Condition if the file does not end with a XLT");
                // Templates skip the path search and always go through openExcel further down.
                if ((!sFilePath.ToLower().EndsWith(".xlt")) && (!sFilePath.ToLower().EndsWith(".xltm")))
                {
                    ErrorHandler.getInstance().addMessageSpecification("Check point 04 -> If the file is different from a XLT or XLTM then look if the application is running");
                    if (!isApplicationRunning())
                    {
                        ErrorHandler.getInstance().addMessageSpecification("Check point 05 -> If Excel is not opened then launch the application");
                        isWorkbookOpened = openExcel(sFilePath);
                        ErrorHandler.getInstance().addMessageSpecification("1 value assigned : isWorkbookOpened = " + isWorkbookOpened.ToString());
                    }
                    ErrorHandler.getInstance().addMessageSpecification("Check point 06 -> For each workbook that there will be in the application");
                    // When Excel could not be reached there are no workbooks to look through.
                    if (theExcelApp != null)
                    {
                        foreach (Excel9.Workbook xlWorkbook in theExcelApp.Workbooks)
                        {
                            ErrorHandler.getInstance().addMessageSpecification("Check point 07 -> Condition if the path is the same as the current workbook of the collection");
                            // The match ignores case and needs the full path: "C:\Data\Plan.xls"
                            // matches a workbook whose Path is "C:\Data" and whose Name is
                            // "Plan.xls".
                            if (sFilePath.ToLower().Equals(xlWorkbook.Path.ToLower() + "\\" + xlWorkbook.Name.ToLower()))
                            {
                                ErrorHandler.getInstance().addMessageSpecification("Check point 08 -> If it's the case, set our workbook to this one");
                                theExcelWorkbook = xlWorkbook;
                                ErrorHandler.getInstance().addMessageSpecification("1 value assigned : theExcelWorkbook" + (theExcelWorkbook != null ? "" : " = null"));
                                ErrorHandler.getInstance().addMessageSpecification("Check point 09 -> Set the boolean value to say that the workbook has been opened");
                                isWorkbookOpened = true;
                                break;
                            }
                        }
                    }
                }
                ErrorHandler.getInstance().addMessageSpecification("Check point 10 -> Condition if the file ends is a XLT or a XLTM or the workbook isn't opened");
                if ((sFilePath.ToLower().EndsWith(".xlt")) || (sFilePath.ToLower().EndsWith(".xltm")) || (!isWorkbookOpened))
                {
                    ErrorHandler.getInstance().addMessageSpecification("Check point 11 -> Condition if opening Excel gives a problem");
                    if (openExcel(sFilePath))
                    {
                        ErrorHandler.getInstance().addMessageSpecification("Check point 12 -> If Excel is opened correctly find the current index of the file");
                        // Gives a non-negative collection index, or one of findCorrectWorkbook's
                        // negative codes.
                        iIndexOfExcelWorkbook = findCorrectWorkbook(sFilePath);
                        if (iIndexOfExcelWorkbook >= 0)
                        {
                            ErrorHandler.getInstance().addMessageSpecification("Check point 13 -> If the index of the workbook found is bigger than 0, set the current workbook to our workbook");
                            // theExcelApp is set at this point, because openExcel returns true
                            // only after isApplicationRunning has attached.
                            theExcelWorkbook = theExcelApp.Workbooks[iIndexOfExcelWorkbook];
                            ErrorHandler.getInstance().addMessageSpecification("1 value assigned : theExcelWorkbook" + (theExcelWorkbook != null ? " at the position " + iIndexOfExcelWorkbook : " = null"));
                            ErrorHandler.getInstance().addMessageSpecification("Check point 14 -> Set the value that we have found the workbook");
                            isWorkbookOpened = true;
                        }
                        else
                        {
                            ErrorHandler.getInstance().addMessageSpecification("Error : Couldn't find any corresponding workbook containing RETScreen4");
                            ErrorHandler.getInstance().addMessageSpecification("Error : The index returned is this one : " + iIndexOfExcelWorkbook);
                            try
                            {
                                ErrorHandler.getInstance().addMessageSpecification("Error : Excel application is containing " + theExcelApp.Workbooks.Count + " workbooks");
                            }
                            catch (Exception)
                            {
                                ErrorHandler.getInstance().addMessageSpecification("Error : Problem within Excel application, couldn't load references");
                            }
                            ErrorHandler.getInstance().addMessageSpecification("Check point 15 -> Return that no workbook were opened!");
                            isWorkbookOpened = false;
                        }
                    }
                    else
                    {
                        ErrorHandler.getInstance().addMessageSpecification("Check point 16 -> A problem occured when opening Excel");
                        isWorkbookOpened = false;
                    }
                }
            }
            else
            {
                ErrorHandler.getInstance().addMessageSpecification("Check point 17 -> The file path is empty");
                isWorkbookOpened = false;
            }
            ErrorHandler.getInstance().addMessageSpecification("Check point 18 -> Condition if the workbook opened and the application is running");
            // The application is made visible only on success; isApplicationRunning here just
            // reports the cached attach.
            if ((isWorkbookOpened) && (isApplicationRunning()))
            {
                ErrorHandler.getInstance().addMessageSpecification("Check point 19 -> If true, ensure that the application is visible");
                setApplicationVisible(true);
            }
            ErrorHandler.getInstance().addMessageSpecification("Check point 20 -> Set back the culture info to the original value");
            // Releases under the same name taken at the start, which restores the original
            // culture.
            changeSettings("ExcelAdapter-GetWorkbook", false);
            ErrorHandler.AddMessage("Check point 21 -> End of the function");
            ErrorHandler.AddMessage("-----------------------------------------------------------------------------------------------------------");
            ErrorHandler.AddMessage("1 returning value : isWorkbookOpened = " + isWorkbookOpened.ToString());
            ErrorHandler.AddMessage("EOF - Select Workbook");
            ErrorHandler.AddMessage("-----------------------------------------------------------------------------------------------------------");

            return isWorkbookOpened;
        }

        /// <summary>
        /// Public entry point that logs the path and runs the search with one relaunch allowed.
        /// </summary>
        public int findCorrectWorkbook(string filePath)
        {
            ErrorHandler.AddMessage("findCorrectWorkbook " + filePath);
            return findCorrectWorkbook(filePath, false);
        }

        /// <summary>
        /// Finds an open workbook whose lowercased name contains a key taken from the path's last
        /// segment. The key is a fixed prefix for templates; otherwise it is the file name with its
        /// last four characters dropped ("plan.xls" becomes "plan"). Negative results: -5 for no
        /// match or no attached application, -10 for an empty collection, -50 when no Excel process
        /// exists even after one relaunch.
        /// </summary>
        private int findCorrectWorkbook(string filePath, bool isAlreadyTrying)
        {
            ErrorHandler.AddMessage("findCorrectWorkbook " + filePath + " isAlreadyTrying=" + isAlreadyTrying.ToString());
            int iWorkbookIndex = -5;
            string sPartOfTheWorkbookName = "";
            string[] arrayOfPathPart = filePath.Split('\\');
            // The last segment after a backslash is the file name; a path with no backslash is
            // used whole.
            sPartOfTheWorkbookName = arrayOfPathPart[filePath.Split('\\').Length - 1];
            // A ".xltm" name also contains ".xlt", so the first test covers both template kinds.
            sPartOfTheWorkbookName = (sPartOfTheWorkbookName.ToLower().Contains(".xlt") || sPartOfTheWorkbookName.ToLower().Contains(".xltm")) ? "retscreen4-" : sPartOfTheWorkbookName.Substring(0, sPartOfTheWorkbookName.Length - 4);
            if (theExcelApp != null)
            {
                if (getExcelServerCount() > 0)
                {
                    if (theExcelApp.Workbooks.Count > 0)
                    {
                        // Scanning down from Count, each i tests i, i-1 and i+1; an index outside
                        // the collection throws inside WorkbookExists and counts as no match. The
                        // first hit fixes the result, so the highest matching index wins: with
                        // three workbooks and matches at 1 and 2, i=3 finds 2 through i-1.
                        for (int i = theExcelApp.Workbooks.Count; i > -1; i--)
                        {
                            if (iWorkbookIndex < 0)
                            {
                                if (WorkbookExists(i, sPartOfTheWorkbookName))
                                {
                                    iWorkbookIndex = i;
                                }
                                else if (WorkbookExists(i - 1, sPartOfTheWorkbookName))
                                {
                                    iWorkbookIndex = i - 1;
                                }
                                else if (WorkbookExists(i + 1, sPartOfTheWorkbookName))
                                {
                                    iWorkbookIndex = i + 1;
                                }
                                else
                                {
                                    iWorkbookIndex = -5;
                                }
                            }
                        }
                    }
                    else
                    {
                        iWorkbookIndex = -10;
                    }
                }
                else if (!isAlreadyTrying)
                {
                    openExcel(filePath);
                    iWorkbookIndex = findCorrectWorkbook(filePath, true);
                }
                else
                {
                    iWorkbookIndex = -50;
                }
            }
            return iWorkbookIndex;
        }

        /// <summary>
        /// Any COM error, including an index outside the collection, is reported as false.
        /// </summary>
        private bool WorkbookExists(int index, string partOfWorkbookName)
        {
            try
            {
                return theExcelApp.Workbooks[index].Name.ToLower().Contains(partOfWorkbookName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts Excel processes the same way CountExcelProcess does, using a separately written
        /// name.
        /// </summary>
        private int getExcelServerCount()
        {
            Process[] p = System.Diagnostics.Process.GetProcessesByName("EXCEL");
            if (p != null)
            {
                return p.Length;
            }
            return 0;
        }

        /// <summary>
        /// Needs a workbook from selectWorkbook, because theExcelWorkbook is used without a null
        /// check.
        /// </summary>
        internal bool getAlreadySavedState()
        {
            changeSettings("ExcelAdapter-AlreadySaved", true);
            bool returnValue = theExcelWorkbook.Saved;
            changeSettings("ExcelAdapter-AlreadySaved", false);
            return returnValue;
        }

        /// <summary>
        /// Gives null when no workbook is selected or when Index exceeds the worksheet count.
        /// </summary>
        internal Excel9.Worksheet getWorksheet(int Index)
        {
            Excel9.Worksheet myWorksheet = null;
            changeSettings("ExcelAdapter-SpecificWorksheet", true);
			if (theExcelWorkbook != null && Index <= theExcelWorkbook.Worksheets.Count)
			{
				myWorksheet = (Excel9.Worksheet)theExcelWorkbook.Worksheets[Index];
			}
			else
			{
				myWorksheet = null;
			}
			changeSettings("ExcelAdapter-SpecificWorksheet", false);
            return myWorksheet;
        }

        /// <summary>
        /// Finds a sheet by CodeName with a case-sensitive comparison and returns the first match,
        /// or null; the visible tab name is not consulted.
        /// </summary>
        internal Excel9.Worksheet getWorksheet(string sCode)
        {
            Excel9.Worksheet myWorksheet = null;
            changeSettings("ExcelAdapter-getWorksheet", true);
			if (theExcelWorkbook != null)
			{
                bool isFound = false;
				for (int i=1; i<=theExcelWorkbook.Worksheets.Count && !isFound; i++)
				{
					if (((Excel9.Worksheet)theExcelWorkbook.Worksheets[i]).CodeName.Equals(sCode))
                    {
                        isFound = true;
                        myWorksheet = (Excel9.Worksheet)theExcelWorkbook.Worksheets[i];
                    }
                }
            }
            changeSettings("ExcelAdapter-getWorksheet", false);
            return myWorksheet;
        }

        /// <summary>
        /// The parameter is passed to getWorksheet(string), so it is matched against code names; an
        /// unknown one does nothing.
        /// </summary>
        public void activateWorksheet(string sheetName)
        {
            Excel9.Worksheet sheet = this.getWorksheet(sheetName);
            if (sheet != null)
            {
                sheet.Activate();
            }
        }

        internal Excel9.Application getExcelApp()
        {
            return theExcelApp;
        }

        public Excel9.Workbook getExcelWorkbook()
        {
            return theExcelWorkbook;
        }

        /// <summary>
        /// GetRange takes and releases its own lock before this method takes its lock, so the
        /// assignment itself runs under en-US; an unknown sheet code name writes nothing.
        /// </summary>
        internal void writeValueInWorksheet(string SheetName, string CellName, object Value)
        {
        Excel9.Range theCell = GetRange(SheetName,CellName);
        changeSettings("ExcelAdapter-WriteValue",true);
  		if (theCell != null)
  		{
  		    theCell.Value = Value;
        }
        changeSettings("ExcelAdapter-WriteValue",false);
        }

        /// <summary>
        /// Returns null for an unknown sheet code name; otherwise returns the cell's Value, read
        /// under en-US.
        /// </summary>
        internal object readValueOnWorksheet(string SheetName, string CellName)
        {
            object value = null;
            Excel9.Range theCell = GetRange(SheetName, CellName);
            changeSettings("ExcelAdapter-ReadText", true);
  		    if (theCell != null)
  		    {
                value = theCell.Value;
            }
            changeSettings("ExcelAdapter-ReadText", false);
            return value;
        }

        /// <summary>
        /// SheetName is a sheet code name; passing CellName as both ends of get_Range gives just
        /// that cell or named range.
        /// </summary>
        internal Excel9.Range GetRange(string SheetName, string CellName)
        {
            Excel9.Range theRange = null;
            changeSettings("ExcelAdapter-GetRange", true);
			// A sheet code name that the workbook doesn't hold gives no range.
			Excel9.Worksheet theSheet = (theExcelApp != null) ? getWorksheet(SheetName) : null;
			if (theSheet != null)
			{
                theRange = theSheet.get_Range(CellName, CellName);
	   	    }
            changeSettings("ExcelAdapter-GetRange", false);
            return theRange;
        }

        /// <summary>
        /// The shorter overloads fill the absent macro arguments with Missing.Value, so Run treats
        /// them as omitted.
        /// </summary>
        internal object useExcelFunction(string FunctionName)
        {
            return useExcelFunction(FunctionName, System.Reflection.Missing.Value);
        }

        internal object useExcelFunction(string FunctionName, object Param1)
        {
            return useExcelFunction(FunctionName, Param1, System.Reflection.Missing.Value);
        }

        /// <summary>
        /// Calls the named macro through the selected workbook's Application, passing Param1,
        /// Param2 and Missing.Value for each remaining optional argument of Run. It needs
        /// theExcelWorkbook and, unlike most members here, takes no culture lock.
        /// </summary>
        internal object useExcelFunction(string FunctionName, object Param1, object Param2)
        {
            return theExcelWorkbook.Application.Run(FunctionName, Param1, Param2, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
        }

        /// <summary>
        /// Returns false instead of throwing when no application is attached or when setting the
        /// property fails.
        /// </summary>
        internal bool setApplicationVisible(bool setVisible)
		{
			bool returnvalue=false;
			try
			{
				theExcelApp.Visible = setVisible;
                returnvalue = true;
			}
			catch (Exception)
			{
			}
			return returnvalue;
		}

        /// <summary>
        /// Brings the main window of the first Excel process found to the foreground; with several
        /// instances this need not be the attached one, and every error is swallowed.
        /// </summary>
        internal static void SetExcelFocus()
        {
            try
            {
                Process[] p = System.Diagnostics.Process.GetProcessesByName("EXCEL");
                if (p.Length > 0)
                {
                    SetForegroundWindow(p[0].MainWindowHandle);
                }
            }
            catch (Exception) 
            {
            }
        }

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Activates the sheet, found by code name, before activating the range; returns false when
        /// the sheet is unknown.
        /// </summary>
        internal bool selectRange(string StartCell, string EndCell, string SheetName)
        {
            Excel9.Range operatingRange = null;
            Excel9.Worksheet operatingSheet = null;
            bool hasSelected = false;
            changeSettings("ExcelAdapter-selectRange", true);
			operatingSheet = getWorksheet(SheetName);
			if (operatingSheet != null)
			{
				activateWorksheet(SheetName);
				operatingRange = operatingSheet.get_Range(StartCell, EndCell);
				if (operatingRange != null)
				{
					operatingRange.Activate();
					hasSelected = true;
				}
            }
            changeSettings("ExcelAdapter-selectRange", false);
            return hasSelected;
        }

        /// <summary>
        /// 0 selects R1C1; 1 and every other value select A1.
        /// </summary>
        internal void setReferenceStyle(int iCase)
        {
            changeSettings("ExcelAdapter-SetReferenceStyle",true);
            switch (iCase)
            {
                case 0: theExcelApp.ReferenceStyle = Excel9.XlReferenceStyle.xlR1C1; break;
                case 1: theExcelApp.ReferenceStyle = Excel9.XlReferenceStyle.xlA1; break;
                default: theExcelApp.ReferenceStyle = Excel9.XlReferenceStyle.xlA1; break;
            }
            changeSettings("ExcelAdapter-SetReferenceStyle", false);
        }

        /// <summary>
        /// Like the other application setters here, assumes an attached application; theExcelApp is
        /// not checked for null.
        /// </summary>
        internal void setEnableEvents(bool isEnabled)
        {
            changeSettings("ExcelAdapter-SetEnableEvents", true);
            theExcelApp.EnableEvents = isEnabled;
            changeSettings("ExcelAdapter-SetEnableEvents",false);
        }

        internal void setScreenUpdating(bool isUpdating)
        {
            changeSettings("ExcelAdapter-SetScreenUpdating", true);
            theExcelApp.ScreenUpdating = isUpdating;
            changeSettings("ExcelAdapter-SetScreenUpdating",false);
        }

        /// <summary>
        /// 0 gives the default pointer, 1 the I-beam, 2 the northwest arrow and 3 the wait pointer;
        /// any other value gives the default.
        /// </summary>
        internal void setCursor(int Case)
        {
            changeSettings("ExcelAdapter-SetCursor", true);
            switch (Case)
            {
                case 0: theExcelApp.Cursor = Excel9.XlMousePointer.xlDefault; break;
                case 1: theExcelApp.Cursor = Excel9.XlMousePointer.xlIBeam; break;
                case 2: theExcelApp.Cursor = Excel9.XlMousePointer.xlNorthwestArrow; break;
                case 3: theExcelApp.Cursor = Excel9.XlMousePointer.xlWait; break;
                default: theExcelApp.Cursor = Excel9.XlMousePointer.xlDefault; break;
            }
            changeSettings("ExcelAdapter-SetCursor", false);
        }

        /// <summary>
        /// 0 selects automatic, 1 semiautomatic and 2 manual calculation; any other value falls
        /// back to automatic.
        /// </summary>
        internal void setCalculation(int Case)
        {
            changeSettings("ExcelAdapter-SetCalculation", true);
            switch (Case)
            {
                case 0: theExcelApp.Calculation = Excel9.XlCalculation.xlCalculationAutomatic; break;
                case 1: theExcelApp.Calculation = Excel9.XlCalculation.xlCalculationSemiautomatic; break;
                case 2: theExcelApp.Calculation = Excel9.XlCalculation.xlCalculationManual; break;
                default: theExcelApp.Calculation = Excel9.XlCalculation.xlCalculationAutomatic; break;
            }
            changeSettings("ExcelAdapter-SetCalculation", false);
        }
    }

    /// <summary>
    /// Thrown by certifyExcelIsOpen; the version is the one whose install path was tried last.
    /// </summary>
    public class ExcelNotLoadingException : Exception
    {
        public ExcelNotLoadingException(int version) :
            base("Excel v." + version +"could not be loaded by the RETScreen4.1 application")
        {
            
        }
    }
}
