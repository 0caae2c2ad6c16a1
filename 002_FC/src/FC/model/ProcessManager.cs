/*
 * Lets the updater work with other processes: it broadcasts a registered window message asking the
 * main application to close, checks whether Excel is running, collects main window titles by
 * process name and starts programs without waiting for them.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FC.model {
	public class ProcessManager
	{
		
		public static readonly string RETSCREEN_CLOSE_MSG = "CLOSE_RETSCREEN";
		
		[DllImport("user32.dll", EntryPoint="RegisterWindowMessage", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        
        /// <summary>
        /// 0xFFFF is HWND_BROADCAST, so every top-level window gets the message;
        /// RegisterWindowMessage returns the same ID in every process for the same string, which
        /// lets the main application recognise it.
        /// </summary>
        public static void TellRETScreenToClose() {
			SendMessage(
				(IntPtr)0xFFFF,
				RegisterWindowMessage(RETSCREEN_CLOSE_MSG),
				IntPtr.Zero, IntPtr.Zero);
        }
		
		public static readonly string EXCEL_PROCESSNAME = "EXCEL";

		public static bool IsExcelRunning() {
			return Process.GetProcessesByName(EXCEL_PROCESSNAME).Length > 0;
		}
        
        /// <summary>
        /// Titles follow GetProcessesByName order; the array is empty when none run.
        /// </summary>
        public static string[] GetProcessesMainTitleName(string processName) {
        	Process[] allProcesses = Process.GetProcessesByName(processName);
			string[] titles = new string[allProcesses.Length];
			
			int i = 0;
			foreach (Process aProcess in allProcesses) {
				titles[i++] = aProcess.MainWindowTitle;
			}
			
			return titles;
        }
		
		public static void StartProcess(string path, string args) {
			Process aProcess = new Process();
			aProcess.StartInfo.FileName = path;
			aProcess.StartInfo.Arguments = args;
			aProcess.Start();
			aProcess.Dispose();
		}

	}
}
