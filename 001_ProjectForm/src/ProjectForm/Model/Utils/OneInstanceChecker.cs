/*
 * Tracks running instances in one registry string of "/processId-text" entries, one per instance.
 * Each process appends its own entry with writeHWNDCombinationToReg and removes it again through
 * one of the remove or delete methods. RemoveUnsedHWNDFromReg sweeps out entries whose process id
 * no longer matches a running process. The static handleCombination field ties these together,
 * because deleteHWNDCombinationFromReg removes whatever entry was last built by a write or remove
 * call.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ProjectForm.Model.Tools;
using System.Diagnostics;


namespace ProjectForm.Model.Utils
{
    /// <summary>
    /// Functions related to the check of the existence of only one instance of the Controller
    /// </summary>
    public static class OneInstanceChecker
    {
        /// <summary>
        /// Show-state values cast to int for ShowWindow. ShowMaximized and Maximize share the value
        /// 3.
        /// </summary>
        public enum WindowShowStyle : int
        {
            /// <summary>Hides the window and activates another window.</summary>
            /// <remarks>See SW_HIDE</remarks>
            Hide = 0,
            /// <summary>Activates and displays a window. If the window is minimized 
            /// or maximized, the system restores it to its original size and 
            /// position. An application should specify this flag when displaying 
            /// the window for the first time.</summary>
            /// <remarks>See SW_SHOWNORMAL</remarks>
            ShowNormal = 1,
            /// <summary>Activates the window and displays it as a minimized window.</summary>
            /// <remarks>See SW_SHOWMINIMIZED</remarks>
            ShowMinimized = 2,
            /// <summary>Activates the window and displays it as a maximized window.</summary>
            /// <remarks>See SW_SHOWMAXIMIZED</remarks>
            ShowMaximized = 3,
            /// <summary>Maximizes the specified window.</summary>
            /// <remarks>See SW_MAXIMIZE</remarks>
            Maximize = 3,
            /// <summary>Displays a window in its most recent size and position. 
            /// This value is similar to ShowNormal, 
            /// except the window is not activated.</summary>
            /// <remarks>See SW_SHOWNOACTIVATE</remarks>
            ShowNormalNoActivate = 4,
            /// <summary>Activates the window and displays it in its current size and position.</summary>
            /// <remarks>See SW_SHOW</remarks>
            Show = 5,
            /// <summary>Minimizes the specified window and activates the next top-level 
            /// window in the Z order.</summary>
            /// <remarks>See SW_MINIMIZE</remarks>
            Minimize = 6,
            /// <summary>Displays the window as a minimized window. This value is 
            /// similar to ShowMinimized, 
            /// except the window is not activated.</summary>
            /// <remarks>See SW_SHOWMINNOACTIVE</remarks>
            ShowMinNoActivate = 7,
            /// <summary>Displays the window in its current size and position. This 
            /// value is similar to Show, 
            /// except the window is not activated.</summary>
            /// <remarks>See SW_SHOWNA</remarks>
            ShowNoActivate = 8,
            /// <summary>Activates and displays the window. If the window is minimized 
            /// or maximized, the system restores it to its original size and 
            /// position. An application should specify this flag when restoring 
            /// a minimized window.</summary>
            /// <remarks>See SW_RESTORE</remarks>
            Restore = 9,
            /// <summary>Sets the show state based on the SW_* value specified in the 
            /// STARTUPINFO structure passed to the CreateProcess function by the 
            /// program that started the application.</summary>
            /// <remarks>See SW_SHOWDEFAULT</remarks>
            ShowDefault = 10,
            /// <summary>Windows 2000/XP: Minimizes a window, even if the thread 
            /// that owns the window is hung. This flag should only be used when 
            /// minimizing windows from a different thread.</summary>
            /// <remarks>See SW_FORCEMINIMIZE</remarks>
            ForceMinimized = 11
           
            
        }

	    [DllImport("user32.dll")]
	    private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, UIntPtr
		    wParam, IntPtr lParam);

	    [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]  
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// The entry last built in this process, including its leading slash, for example
        /// "/1200-abc". The write method and both remove overloads overwrite it.
        /// </summary>
        private static string handleCombination = "";

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr GetWindow(IntPtr hWnd, uint Cmd);

        public static string REGKEY_HANDLE_KEYNAME = "RETHANDLE";


        public static void showWindow(IntPtr handle)
        {
            // Passes Show (5), which activates the window and shows it at its current size and
            // position, without restoring it from minimized.
            ShowWindow(handle, (int)WindowShowStyle.Show);
        }



        public static void deleteHWNDCombinationFromReg()
        {
            // Removes only the first occurrence of the entry last stored in handleCombination. If
            // that text is absent, the registry is left unchanged.
            string combinations = (string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination);

            // remove the handle combination associated with this process
            // that is '/procids-hwnd'
            if (combinations.IndexOf(handleCombination) >= 0)
            {
                combinations = combinations.Remove(combinations.IndexOf(handleCombination), handleCombination.Length);
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserHWND_Combination, combinations);
            }
        }



        public static void writeHWNDCombinationToReg(string associatedStr)
        {
            string combinations = (string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination);
            // The leading slash is the separator the sweep splits on. With process 1200 and "abc",
            // "/3400-x" becomes "/3400-x/1200-abc".
            handleCombination = "/" + Process.GetCurrentProcess().Id + "-" + associatedStr;
            RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserHWND_Combination, combinations + handleCombination);

        }


        public static void removeHWNDCombinationFromReg(string associatedStr)
        {
            string combinations = (string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination);
            // Rebuilds this process's entry from its id instead of using the stored field. Only
            // the first match is removed, so removing "/1200-abc" from "/3400-x/1200-abc" leaves
            // "/3400-x".
            handleCombination = "/" + Process.GetCurrentProcess().Id + "-" + associatedStr;

            int i = combinations.IndexOf(handleCombination);
            if ( i >= 0)
            {
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserHWND_Combination, combinations.Remove(i, handleCombination.Length));
            }

        }


        /// <summary>
        /// Removes the entry for a given process id string, for example one found dead by the
        /// sweep. Unlike the other remove overload, it trims whitespace from the result before
        /// writing.
        /// </summary>
        public static void removeHWNDCombinationFromReg(string process, string associatedStr)
        {
            string combinations = (string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination);
            handleCombination = "/" + process + "-" + associatedStr;

            int i = combinations.IndexOf(handleCombination);
            if (i >= 0)
            {
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserHWND_Combination, combinations.Remove(i, handleCombination.Length).Trim());
            }
        }


        public static void RemoveUnsedHWNDFromReg()
        {
            //remove all unused HWND from the registry
            try
            {
                string combinations = (string)RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination);


                if (combinations != null)
                {
                    // RemoveEmptyEntries drops the empty piece before the leading slash, so
                    // "/1200-abc/3400-x" yields "1200-abc" and "3400-x".
                    string[] fromReg = combinations.Trim().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    int processId;
                    string[] procHWND;
                    foreach (string procHWNDCombination in fromReg)
                    {
                        procHWND = procHWNDCombination.Split(new char[] { '-' });
                        // A piece whose id part is not an integer throws here. The catch below
                        // then ends the whole sweep, so later entries are left unchecked.
                        processId = int.Parse(procHWND[0]);

                        if (!IsProcessRunning(processId))
                        {
                            // This call rewrites the registry value and also replaces
                            // handleCombination, so a later deleteHWNDCombinationFromReg in this
                            // process targets the last entry removed here.
                            removeHWNDCombinationFromReg(procHWND[0], procHWND[1]);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        public static bool IsProcessRunning(int id)
        {
            // Takes a snapshot of all processes. The loop stops at the first matching id, and the
            // flag doubles as the result.
            Process[] procs = Process.GetProcesses();
            bool isFound = false;
            for (int i = 0; i < procs.Length && !isFound; i++ )
            {
                if (procs[i].Id == id)
                {
                    isFound = true;
                }
            }
            return isFound;
        }

    }
}
