/*
 * Builds a crash report for the whole process from one lazily created instance. The first
 * getInstance call takes a snapshot of machine, culture, install-setting and running-process
 * details, so that call belongs near program start. Other code can add trace lines through
 * AddMessage or addMessageSpecification while the program runs. writeErrorLog then takes a second
 * process snapshot and stores the exception, language and extra text. It writes one report block
 * to a desktop text file, shows a modal French or English box, and asks the application to exit,
 * in that order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using ProjectForm.Properties;

namespace ProjectForm.Model.Tools
{
    /// <summary>
    /// Process-wide singleton: the constructor is private, so every caller shares the same startup
    /// snapshot and trace list through getInstance or the static AddMessage.
    /// </summary>
    class ErrorHandler
    {
        /// <summary>
        /// Created on the first getInstance call and kept for the life of the process; nothing in
        /// this class ever resets it.
        /// </summary>
        private static ErrorHandler theErrorHandler;

        #region ERROR TRACING ARRAYLIST
        /// <summary>
        /// Free-form trace lines added by AddMessage and addMessageSpecification. Nothing here
        /// clears them, so a report lists every line added since startup, in the order they were
        /// added.
        /// </summary>
        private ArrayList messageList;
        /// <summary>
        /// Filled once during construction, so it shows the processes that were running when
        /// getInstance was first called.
        /// </summary>
        private ArrayList processListAtStart;
        /// <summary>
        /// Replaced at the start of each writeErrorLog call, which lets the report compare the
        /// crash-time process list against the startup list.
        /// </summary>
        private ArrayList processListAtCrash;
        #endregion

        #region ERROR INFORMATION STRING FIELDS
        /// <summary>
        /// Index 0 is the French text and index 1 the English text; showErrorMessage picks one by
        /// the stored language. Both texts name the desktop log file, so the file name used in
        /// writeFileLog must stay in step with them.
        /// </summary>
        private String[] sErrorMessages = {
											"Une erreur importante est survenue lors de l'exécution de RETScreen4. Un fichier de journalisation nommé \"RETScreenErrorLog.txt\" a été créé sur votre bureau (desktop). Afin d'aider l'équipe du support à la clientèle RETScreen à régler le ou les problèmes en cause, veuillez SVP envoyer ce rapport par courriel à support@helpdesk.example.",
											"An error occured while executing RETScreen 4; please send the \"RETScreenErrorLog.txt\" file located on your desktop to RETScreen customer support (support@helpdesk.example)."
										  };
		/// <summary>
		/// Every field from here to sWorkingSet is assigned only in initializeInformations. Each
		/// one holds its startup value, or an empty string if its lookup threw, so the report can
		/// concatenate them without null checks.
		/// </summary>
		private String sBufferIn;
		private String sBufferOut;
		private String sCultureInfo;
		private String sDomainName;
		private String sLastRETFile;
		private String sMachineName;
		private String sManualInstallationLanguage;
		private String sMonitorSize;
		private String sOSVersion;
		private String sOfficeVersion;
		private String sProcessorName;
		private String sRegionalSettings;
		private String sRETScreenDefaultLanguage;
		private String sRETScreenInstallationPath;
		private String sRETScreenInstallLanguage;
		private String sRETScreenManualLanguage;
		private String sRETScreenProgramsPath;
		private String sRETScreenVersion;
		private String sSystemDirectory;
		private String sTickCountDays;
		private String sUserHWND;
		private String sUserInstallationLanguage;
		private String sUserName;
		private String sVersion;
		private String sWorkingSet;
		/// <summary>
		/// These five start empty because the constructor builds them by appending with += after
		/// initializeInformations has run.
		/// </summary>
		private String sCurrencyFormat = "";
		private String sNegativeSign = "";
		private String sNumberFormat = "";
		private String sPercentFormat = "";
		private String sPositiveSign = "";
		#endregion

		#region ERROR WRITE FIELDS
		/// <summary>
		/// Set by writeErrorLog before writeFileLog reads it. Every report section dereferences it,
		/// so it must be non-null when the file is written.
		/// </summary>
		private Exception exceptionRaised;
		/// <summary>
		/// Optional thread trace. It is only set through setStackTrace, and the report adds a
		/// THREAD STACKTRACE section only when it is non-null.
		/// </summary>
		private StackTrace stackTrace;
		/// <summary>
		/// Field initializers run before the constructor body, so these three reflect the culture
		/// of the thread that first calls getInstance. A later change to CurrentCulture does not
		/// replace these references.
		/// </summary>
		private NumberFormatInfo nfiRegional = Thread.CurrentThread.CurrentCulture.NumberFormat;
		private DateTimeFormatInfo dfiRegional = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
		private Calendar gcRegional = Thread.CurrentThread.CurrentCulture.Calendar;
		#endregion

		#region Variables
		/// <summary>
		/// Lowercased by setLanguage; showErrorMessage compares it against "french".
		/// </summary>
		private String language = "";
		/// <summary>
		/// Extra caller-supplied text for the SUPPLEMENTARY INFORMATION section; an empty string is
		/// printed as N/A.
		/// </summary>
		private String supplementaryInformation = "";
		#endregion

        #region SINGLETON METHODS
        /// <summary>
        /// Private, so only getInstance can create the instance. It creates the three lists first,
        /// because initializeInformations assigns processListAtStart. It then collects the startup
        /// details and builds the sample number strings that the Number format section prints.
        /// </summary>
        private ErrorHandler()
		{
			//initalize the ArrayLists
			messageList = new ArrayList();
			// Both process lists start empty so the report loops never see null, even if a list is
			// never refilled.
			processListAtStart = new ArrayList();
			processListAtCrash = new ArrayList();

			//fill infos at Error Handler startup
			initializeInformations();

			//information on number format
			NumberFormatInfo nfi = Thread.CurrentThread.CurrentCulture.NumberFormat;
			// Local copies taken from the same thread culture as the field initializers.
			DateTimeFormatInfo dfi = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
			Calendar c = Thread.CurrentThread.CurrentCulture.Calendar;
			// Stored raw; writeFileLog prints N/A for a sign that is blank after trimming.
			sPositiveSign = nfi.PositiveSign;
			sNegativeSign = nfi.NegativeSign;

			#region Currency format
			// Builds three groups of nines, each the size of the first currency group, with the
			// group separator between groups but not after the last one. The decimal part and
			// symbol are added after the loop. For example, en-US has group size 3, separator ",",
			// decimal ".", 2 digits and symbol "$", giving "999,999,999.99 $".
			for(int i = 0; i < 3; i++)
			{
				// Only the first entry of CurrencyGroupSizes is used, so cultures with uneven
				// group sizes show uniform groups. A first size of 0 yields the two separators
				// with no digits between them.
				for(int j = 0; j < nfi.CurrencyGroupSizes[0]; j++)
				{
					sCurrencyFormat += "9";
				}
				if(i != 2)
				{
					sCurrencyFormat += nfi.CurrencyGroupSeparator;
				}
			}
			// The decimal separator is always written, even when CurrencyDecimalDigits is 0, so
			// such a culture's sample ends with a bare separator before the symbol.
			sCurrencyFormat += nfi.CurrencyDecimalSeparator;
			for(int i = 0; i < nfi.CurrencyDecimalDigits; i++)
			{
				sCurrencyFormat += "9";
			}
			// The symbol always follows after a space, whatever position the culture uses, so this
			// sample shows the separators and digits rather than the real symbol placement.
			sCurrencyFormat = sCurrencyFormat + " " + nfi.CurrencySymbol;
			#endregion

			#region Number format
			// Same three-group construction with the plain number settings but no symbol; with
			// en-US values it yields "999,999,999.99".
			for(int i = 0; i < 3; i++)
			{
				for(int j = 0; j < nfi.NumberGroupSizes[0]; j++)
				{
					sNumberFormat += "9";
				}
				if(i != 2)
				{
					sNumberFormat += nfi.NumberGroupSeparator;
				}
			}
			sNumberFormat += nfi.NumberDecimalSeparator;
			for(int i = 0; i < nfi.NumberDecimalDigits; i++)
			{
				sNumberFormat += "9";
			}
			#endregion

			#region Percent format
			// Same construction with the percent settings, then a space and the percent symbol;
			// with en-US values it yields "999,999,999.99 %".
			for(int i = 0; i < 3; i++)
			{
				for(int j = 0; j < nfi.PercentGroupSizes[0]; j++)
				{
					sPercentFormat += "9";
				}
				if(i != 2)
				{
					sPercentFormat += nfi.PercentGroupSeparator;
				}
			}
			sPercentFormat += nfi.PercentDecimalSeparator;
			for(int i = 0; i < nfi.PercentDecimalDigits; i++)
			{
				sPercentFormat += "9";
			}
			sPercentFormat = sPercentFormat + " " + nfi.PercentSymbol;
			#endregion
		}

        /// <summary>
        /// Creates the instance on the first call, which runs all of the startup collection
        /// (registry reads, the system query and the process enumeration). Later calls return that
        /// same instance.
        /// </summary>
        public static ErrorHandler getInstance()
		{
			if(theErrorHandler == null)
			{
				theErrorHandler = new ErrorHandler();
			}
			return theErrorHandler;
		}
		#endregion

		#region SET Method
		/// <summary>
		/// The only public way to attach a thread stack trace. It must be called before
		/// writeErrorLog for the trace to appear in the report.
		/// </summary>
		public void setStackTrace(StackTrace s)
		{
			stackTrace = s;
		}
		/// <summary>
		/// Private; writeErrorLog is the only caller, and the one-argument-shorter overload passes
		/// an empty string.
		/// </summary>
		private void setSupplementaryInformation(String s)
		{
			supplementaryInformation = s;
		}
		/// <summary>
		/// An empty argument falls back to the install language read at startup, which is itself
		/// empty if that read failed; the result then gets the English message. The argument must
		/// not be null, since Equals is called on it.
		/// </summary>
		private void setLanguage(String l)
		{
			// Set the current excel language
			// Try to set current excel language first
			// If this fails, use RETScreen install language
			language = (!l.Equals("")) ? l.ToLower() : sRETScreenInstallLanguage.ToLower();
		}
		private void setException(Exception e)
		{
			exceptionRaised = e;
		}
		/// <summary>
		/// Language is set before the exception; both must be in place before writeFileLog and
		/// showErrorMessage read them.
		/// </summary>
		private void setLanguageAndException(String l, Exception e)
		{
			setLanguage(l);
			setException(e);
		}
		#endregion

		#region PUBLIC Method
		/// <summary>
		/// Convenience overload with no extra text, so the supplementary section prints N/A.
		/// </summary>
		public void writeErrorLog(Exception e, String l)
		{
			writeErrorLog(e, l, "");
		}
		/// <summary>
		/// Runs the whole crash sequence. A message box that belongs to the current thread blocks
		/// until the user closes it, and only then is the exit requested.
		/// </summary>
		public void writeErrorLog(Exception e, String l, String i)
		{
			//fill information at crash time
			processListAtCrash = fillRunningProcesses();

			//set instance variables
			setLanguageAndException(l, e);
			// Stored as given. A null value would make the later Equals check in writeFileLog
			// throw, and the outer catch there would end the write.
			setSupplementaryInformation(i);

			//write the file log
			writeFileLog();

            // Shown after the file is written because the message tells the user the file is
            // already on the desktop. writeFileLog swallows its own failures, so the message
            // appears even when no file was written.
            showErrorMessage();

			//Shutdown the application because an error has been detected
			Application.Exit();
		}
		#endregion

		#region PRIVATE Method

		#region Fill Information
		/// <summary>
		/// Each probe has its own try/catch, so one failing lookup leaves only that field empty and
		/// the rest still fill. The registry helper reads are converted with ToString; a null
		/// return makes ToString throw, which is caught and leaves the field empty.
		/// </summary>
		private void initializeInformations()
		{
			//fill information at startup
			try
			{
				// The IN and OUT buffer values are copied verbatim into the report's application
				// section.
				sBufferIn = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserInBuffer).ToString();
			}
			catch
			{
				sBufferIn = "";
			}
			try
			{
				sBufferOut = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserOutBuffer).ToString();
			}
			catch
			{
				sBufferOut = "";
			}
			try
			{
				// EnglishName gives the descriptive culture name, while sRegionalSettings below
				// stores the short culture name of the same thread culture; the report prints
				// both.
				sCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName;
			}
			catch
			{
				sCultureInfo = "";
			}
			try
			{
				// UserDomainName can throw on some machine configurations, which the catch turns
				// into an empty field.
				sDomainName = Environment.UserDomainName;
			}
			catch
			{
				sDomainName = "";
			}
			try
			{
				sLastRETFile = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserLastSavedRET).ToString();
			}
			catch
			{
				sLastRETFile = "";
			}
			try
			{
				sMachineName = Environment.MachineName;
			}
			catch
			{
				sMachineName = "";
			}
			try
			{
				sManualInstallationLanguage = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineManualLang).ToString();
			}
			catch
			{
				sManualInstallationLanguage = "";
			}
			try
			{
				// Stores the Size's ToString form of the primary monitor dimensions. The report
				// never prints this value, so it only lives in memory.
				sMonitorSize = SystemInformation.PrimaryMonitorSize.ToString();
			}
			catch
			{
				sMonitorSize = "";
			}
			try
			{
				// getOSVersionType has its own catch, but this outer one also covers a failure
				// while reading Environment.OSVersion itself.
				sOSVersion = getOSVersionType();
			}
			catch
			{
				sOSVersion = "";
			}
			try
			{
				// Returns a label such as "N/A" rather than throwing for an unknown or missing
				// install, so this catch only guards unexpected failures.
				sOfficeVersion = getOfficeVersion();
			}
			catch
			{
				sOfficeVersion = "";
			}
			try
			{
				// OpenSubKey returns null when the key is missing; the chained GetValue then
				// throws NullReferenceException, which leaves the name empty.
				sProcessorName = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0").GetValue("ProcessorNameString").ToString();
			}
			catch
			{
				sProcessorName = "";
			}
			try
			{
				// The short culture name, printed as "Regional settings" next to the English name.
				sRegionalSettings = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			}
			catch
			{
				sRegionalSettings = "";
			}
			try
			{
				sRETScreenDefaultLanguage = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserDefaultLang).ToString();
			}
			catch
			{
				sRETScreenDefaultLanguage = "";
			}
			try
			{
				sRETScreenInstallationPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallPath).ToString();
			}
			catch
			{
				sRETScreenInstallationPath = "";
			}
			try
			{
				// This value also becomes the fallback language when writeErrorLog receives an
				// empty language.
				sRETScreenInstallLanguage = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallLang).ToString();
			}
			catch
			{
				sRETScreenInstallLanguage = "";
			}
			try
			{
				sRETScreenManualLanguage = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserManualLang).ToString();
			}
			catch
			{
				sRETScreenManualLanguage = "";
			}
			try
			{
				sRETScreenProgramsPath = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineProgramPath).ToString();
			}
			catch
			{
				sRETScreenProgramsPath = "";
			}
			try
			{
				sRETScreenVersion = RETScreenRegistry.ReadRSKey(RETScreenRegKey.MachineInstallVersion).ToString();
			}
			catch
			{
				sRETScreenVersion = "";
			}
			try
			{
				sSystemDirectory = Environment.SystemDirectory;
			}
			catch
			{
				sSystemDirectory = "";
			}
			try
			{
				// TickCount is in milliseconds, and integer division truncates to whole days. For
				// example, 172,800,000 ms / 1000 / 60 / 60 / 24 gives 2, so the field reads "2
				// day(s)".
				sTickCountDays = (Environment.TickCount / 1000 / 60 / 60 / 24) + " day(s)";
			}
			catch
			{
				sTickCountDays = "";
			}
			try
			{
				// The HWND combination is copied verbatim into the report's application section.
				sUserHWND = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserHWND_Combination).ToString();
			}
			catch
			{
				sUserHWND = "";
			}
			try
			{
				sUserInstallationLanguage = RETScreenRegistry.ReadRSKey(RETScreenRegKey.UserInstallLang).ToString();
			}
			catch
			{
				sUserInstallationLanguage = "";
			}
			try
			{
				sUserName = Environment.UserName;
			}
			catch
			{
				sUserName = "";
			}
			try
			{
				// Environment.Version is the common language runtime version, printed as
				// "Environment version".
				sVersion = Environment.Version.ToString();
			}
			catch
			{
				sVersion = "";
			}
			try
			{
				// WorkingSet is the physical memory mapped to this process, in bytes, measured at
				// startup rather than at the crash.
				sWorkingSet = Environment.WorkingSet.ToString();
			}
			catch
			{
				sWorkingSet = "";
			}
			// Taken last, after all the other probes, and kept for the RUNNING PROCESS AT START
			// section.
			processListAtStart = fillRunningProcesses();
		}
		/// <summary>
		/// Returns one numbered line per process in the order GetProcesses returns them. It is
		/// static, so both the constructor and writeErrorLog call it without depending on instance
		/// state.
		/// </summary>
		private static ArrayList fillRunningProcesses()
		{
			// The counter starts at 1 and increases for every process, including failed ones, so
			// numbering has no gaps.
			int i = 1;
			ArrayList processList = new ArrayList();
			Process[] allProcesses = Process.GetProcesses();

			foreach(Process p in allProcesses)
			{
				try
				{
					// Reading StartTime throws for processes this one cannot query, and the line
					// is then replaced by the fallback. A successful entry reads like "3. explorer
					// (1234) - <start time>".
					processList.Add(i + ". " + p.ProcessName + " (" + p.Id + ") - " + p.StartTime);
				}
				catch(Exception)
				{
					// Any exception gives this same label, whichever process caused it, so several
					// lines can read "Idle Process".
					processList.Add(i + ". Idle Process");
				}
				i++;
			}
			return processList;
		}
        /// <summary>
        /// Win32 call that reports whether a process runs as a 32-bit process under WOW64 on a
        /// 64-bit system; getOSVersionType uses it only on one branch.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "IsWow64Process", CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool IsWow64Process(IntPtr hProcess, [Out, MarshalAs(UnmanagedType.Bool)] out bool Wow64Process);
		/// <summary>
		/// Joins three parts as version + " : " + productName + " " + architecture. The first part
		/// is the runtime's OS version string, the second comes from the system management query,
		/// and the third is filled by a branch that depends on the OS version numbers. If anything
		/// throws, the name and architecture are blanked, and the version survives only if it had
		/// already been read.
		/// </summary>
		private static String getOSVersionType()
		{
			OperatingSystem os = Environment.OSVersion;
			ObjectQuery q = null;
			ManagementScope s = null;
			ManagementObjectSearcher m = null;
			ManagementObjectCollection c = null;
			String version = "";
			String productName = "";
			String architecture = "";
			
			try
			{
				// Queries every property of the Win32_OperatingSystem class in the default
				// management scope.
				q = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
				s = new ManagementScope();
				m = new ManagementObjectSearcher(s, q);
				// The searcher result is only enumerated in the foreach below, so query failures
				// can surface there and are caught by the same handler.
				c = m.Get();

				version = os.VersionString;
				foreach(ManagementObject mo in c)
				{
					// Only the first instance's Caption is kept, because later iterations see a
					// non-empty name.
					if(productName.Equals(""))
					{
						productName = mo["Caption"].ToString();
					}
					// Each branch fills architecture only while it is still empty. Any other case,
					// including a second instance after architecture was set, sets it back to
					// empty.
					if(architecture.Equals("")
						&& os.Version.Major == 6)
					{
						// When the reported major version is 6, the architecture comes directly
						// from the OSArchitecture property of the queried object.
						architecture = mo["OSArchitecture"].ToString();
					}
					else if(architecture.Equals("")
						&& os.Version.Major == 5
						&& (os.Version.Minor == 1 && os.ServicePack.Equals("Service Pack 2")))
					{
                        bool retVal;
                        IsWow64Process(Process.GetCurrentProcess().Handle, out retVal);
                        // IntPtr.Size is 8 only in a 64-bit process, which implies a 64-bit
                        // system. A true WOW64 flag means a 32-bit process on a 64-bit system.
                        // Otherwise the system is reported as 32-bit.
                        if (IntPtr.Size == 8 || retVal == true)
                        {
                            architecture = "64-bits";
                        }
                        else
                        {
                            architecture = "32-bits";
                        }

					}
					else
					{
						// Any version not matched above leaves the architecture part empty, so the
						// result ends with the product name and a trailing space.
						architecture = "";
					}
				}
			}
			catch(Exception)
			{
				// The version string is not cleared, so a failure after it was read still reports
				// "version :  " with empty remaining parts.
				productName = "";
				architecture = "";
			}
			return version + " : " + productName + " " + architecture;
		}
		/// <summary>
		/// Reads the default value of the App Paths key for the executable named in keypath,
		/// checking the current user hive first and the local machine hive second. That value is an
		/// executable path. The file's major version number is then mapped to one of the labels in
		/// the switch, and every failure or unknown number yields "N/A".
		/// </summary>
		private String getOfficeVersion()
		{
			String keypath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\EXCEL.EXE";
			String keypathValue = "";
			String path = "";
			// Starts at the hive root; it is replaced by the opened subkey, or by null when the
			// subkey does not exist.
			Microsoft.Win32.RegistryKey tKey = Microsoft.Win32.Registry.CurrentUser;
			try
			{
				tKey = tKey.OpenSubKey(keypath, false);
				if(tKey != null)
				{
					// GetValue("") reads the key's default value, which holds the executable path.
					// A missing value makes ToString throw, and the empty catch leaves
					// keypathValue as "".
					keypathValue = tKey.GetValue("").ToString();
				}
			}
			catch
			{
			}
			// The local machine hive is consulted only when the user hive gave no path, so a
			// per-user registration takes precedence.
			if(keypathValue.Equals(""))
			{
				// The user subkey, when one was opened, is closed before tKey moves on.
				if(tKey != null)
				{
					tKey.Close();
				}
				tKey = Microsoft.Win32.Registry.LocalMachine;
				try
				{
					tKey = tKey.OpenSubKey(keypath, false);
					if(tKey != null)
					{
						keypathValue = tKey.GetValue("").ToString();
					}
				}
				catch
				{
				}
			}
			// Closes whichever key tKey last referred to: the local machine subkey after a
			// fallback, otherwise the user subkey. A null from OpenSubKey skips the call.
			if(tKey != null)
			{
				tKey.Close();
			}

			if(!keypathValue.Equals(""))
			{
				try
				{
					// Reads the version resource of the file at the registry path; a missing file
					// throws and is caught as "N/A".
					FileVersionInfo exeInfo = FileVersionInfo.GetVersionInfo(keypathValue);
					// Only FileMajorPart is compared. For example, a file version of 11.0.5612.0
					// has major part 11 and gets the label in the case 11 branch.
					switch(exeInfo.FileMajorPart)
					{
						case 12:
							path = "Excel 2007";
							break;
						case 11:
							path = "Excel 2003";
							break;
						case 10:
							path = "Excel XP";
							break;
						case 9:
							path = "Excel 2000";
							break;
						case 8:
							path = "Excel 97";
							break;
						case 7:
							path = "Excel 95";
							break;
						// Major numbers above 12 or below 7 fall here too, so newer installs also
						// report "N/A".
						default:
							path = "N/A";
							break;
					}
				}
				catch
				{
					path = "N/A";
				}
			}
			else
			{
				path = "N/A";
			}
			return path;
		}
		#endregion

		/// <summary>
		/// Writes one complete report block to the desktop log, creating the file on first use and
		/// appending afterwards. Both branches write the same sections in the same order and differ
		/// only in how the file is opened. Any exception anywhere is swallowed by the empty catch,
		/// so the crash sequence in writeErrorLog always continues to the message box.
		/// </summary>
		private void writeFileLog()
		{
			//ERROR REPORTING
			try
			{
                // The path is built from the current user's desktop folder each time, so the
                // existence check and the write refer to the same file.
                if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RETScreenErrorLog.txt"))
                {
                    // CreateText opens a new UTF-8 file; this branch starts it without the
                    // blank-line separator used when appending.
                    System.IO.StreamWriter file = File.CreateText(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RETScreenErrorLog.txt");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("ERROR RAISED ON: " + System.DateTime.Now);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("ERROR INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // Every line in this section dereferences exceptionRaised, so a null exception
                    // throws here and ends the write through the outer catch.
                    file.WriteLine("Error type: " + exceptionRaised.GetType().ToString());
                    file.WriteLine("Error source: " + exceptionRaised.Source);
                    file.WriteLine("Error message: " + exceptionRaised.Message);
                    file.WriteLine("Microsoft help link: " + exceptionRaised.HelpLink);
                    // Only one level of inner exception is reported, as its type name and message,
                    // or N/A when there is none.
                    file.WriteLine("Inner exception: " + ((exceptionRaised.InnerException != null) ? exceptionRaised.InnerException.GetType().ToString() + ": " + exceptionRaised.InnerException.Message : "N/A"));
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("EXCEPTION STACKTRACE");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // The exception's own trace covers only the frames it passed through; the
                    // optional thread trace below comes from setStackTrace.
                    file.WriteLine(exceptionRaised.StackTrace);
                    // This section is present only when a caller attached a trace before
                    // writeErrorLog.
                    if (stackTrace != null)
                    {
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("THREAD STACKTRACE");
                        file.WriteLine("-----------------------------------------------------------------------------------------------------------");

                        // Each frame's ToString form is written, one frame per line.
                        foreach (StackFrame frame in stackTrace.GetFrames())
                        {
                            file.WriteLine(frame.ToString());
                        }
                    }
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("SYSTEM INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // All values below were captured at startup, apart from the culture objects,
                    // which were captured when the instance was constructed.
                    file.WriteLine("Domain name/Machine name: " + sDomainName + "/" + sMachineName);
                    file.WriteLine("Username: " + sUserName);
                    file.WriteLine("Office version: " + sOfficeVersion);
                    file.WriteLine("Operating system version: " + sOSVersion);
                    file.WriteLine("Environment version: " + sVersion);
                    file.WriteLine("System has runned: " + sTickCountDays);
                    file.WriteLine("System directory: " + sSystemDirectory);
                    file.WriteLine("Processor name: " + sProcessorName);
                    file.WriteLine("Working set: " + sWorkingSet);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("CULTURE INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Regional settings: " + sRegionalSettings);
                    file.WriteLine("Culture info: " + sCultureInfo);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Calendar format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // The Calendar ToString gives the calendar's type name, for example
                    // System.Globalization.GregorianCalendar.
                    file.WriteLine("Calendar type: " + gcRegional.ToString());
                    file.WriteLine("Algorithm type: " + gcRegional.AlgorithmType);
                    file.WriteLine("Max supported date time: " + gcRegional.MaxSupportedDateTime);
                    file.WriteLine("Min supported date time: " + gcRegional.MinSupportedDateTime);
                    file.WriteLine("Max two digits year: " + gcRegional.TwoDigitYearMax);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Date format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Long date format: " + dfiRegional.LongDatePattern);
                    file.WriteLine("Short date format: " + dfiRegional.ShortDatePattern);
                    file.WriteLine("Long time format: " + dfiRegional.LongTimePattern);
                    file.WriteLine("Short time format: " + dfiRegional.ShortTimePattern);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Number format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // A sign that is empty or only whitespace after trimming is shown as N/A, so
                    // an empty sign is distinguishable from a missing line.
                    file.WriteLine("Positive sign: " + ((!sPositiveSign.Trim().Equals("")) ? sPositiveSign : "N/A") + " / Negative sign: " + ((!sNegativeSign.Trim().Equals("")) ? sNegativeSign : "N/A"));
                    file.WriteLine("Normal: " + sNumberFormat);
                    file.WriteLine("Currency: " + sCurrencyFormat);
                    file.WriteLine("Percent: " + sPercentFormat);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RETSCREEN INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("RETScreen directory: " + sRETScreenInstallationPath);
                    file.WriteLine("RETScreen programs directory: " + sRETScreenProgramsPath);
                    file.WriteLine("RETScreen version: " + sRETScreenVersion);
                    file.WriteLine("LocalMachine manual language: " + sManualInstallationLanguage);
                    file.WriteLine("User current manual language: " + sRETScreenManualLanguage);
                    // A blank last-saved file value is shown as N/A, while the other application
                    // values are printed as they are, even when empty.
                    file.WriteLine("User last RET file used: " + (!sLastRETFile.Trim().Equals("") ? sLastRETFile : "N/A"));
                    file.WriteLine("Buffered information (IN): " + sBufferIn);
                    file.WriteLine("Buffered information (OUT): " + sBufferOut);
                    file.WriteLine("Installation language: " + sRETScreenInstallLanguage);
                    file.WriteLine("User default language: " + sRETScreenDefaultLanguage);
                    file.WriteLine("User HWND combination: " + sUserHWND);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("SUPPLEMENTARY INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // Equals is called without a null check, so this relies on writeErrorLog
                    // having stored a non-null string.
                    file.WriteLine("Supplementary informations: " + (!supplementaryInformation.Equals("") ? supplementaryInformation : "N/A"));
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RUNNING PROCESS AT START");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // Each process line is written exactly as fillRunningProcesses formatted it.
                    for (int i = 0; i < processListAtStart.Count; i++)
                    {
                        file.WriteLine(processListAtStart[i].ToString());
                    }
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RUNNING PROCESS AT CRASH");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    for (int i = 0; i < processListAtCrash.Count; i++)
                    {
                        file.WriteLine(processListAtCrash[i].ToString());
                    }
                    file.WriteLine("===========================================================================================================");
                    // The trace section appears only when at least one message was added, so
                    // reports with no trace lines omit it entirely.
                    if (messageList.Count > 0)
                    {
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("DETAILED PROCESS OF SELECTING OR OPENING A WORKBOOK");
                        file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                        for (int i = 0; i < messageList.Count; i++)
                        {
                            file.WriteLine(messageList[i].ToString());
                        }
                        file.WriteLine("===========================================================================================================");
                    }
                    // Closing flushes the writer; the file is only complete on disk after this
                    // call.
                    file.Close();
                }
                else
                {
                    // AppendText adds to the end of the existing file, so earlier reports are kept
                    // and the file grows with each crash.
                    System.IO.StreamWriter file = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RETScreenErrorLog.txt");

                    // Four blank lines separate this report from the previous one in the same
                    // file.
                    file.WriteLine();
                    file.WriteLine();
                    file.WriteLine();
                    file.WriteLine();
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("ERROR RAISED ON: " + System.DateTime.Now);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("ERROR INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // From here on the content matches the creation branch line for line; a change
                    // to one branch's sections must be made in the other as well.
                    file.WriteLine("Error type: " + exceptionRaised.GetType().ToString());
                    file.WriteLine("Error source: " + exceptionRaised.Source);
                    file.WriteLine("Error message: " + exceptionRaised.Message);
                    file.WriteLine("Microsoft help link: " + exceptionRaised.HelpLink);
                    file.WriteLine("Inner exception: " + ((exceptionRaised.InnerException != null) ? exceptionRaised.InnerException.GetType().ToString() + ": " + exceptionRaised.InnerException.Message : "N/A"));
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("EXCEPTION STACKTRACE");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine(exceptionRaised.StackTrace);
                    if (stackTrace != null)
                    {
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("THREAD STACKTRACE");
                        file.WriteLine("-----------------------------------------------------------------------------------------------------------");

                        foreach (StackFrame frame in stackTrace.GetFrames())
                        {
                            file.WriteLine(frame.ToString());
                        }
                    }
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("SYSTEM INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Domain name/Machine name: " + sDomainName + "/" + sMachineName);
                    file.WriteLine("Username: " + sUserName);
                    file.WriteLine("Office version: " + sOfficeVersion);
                    file.WriteLine("Operating system version: " + sOSVersion);
                    file.WriteLine("Environment version: " + sVersion);
                    file.WriteLine("System has runned: " + sTickCountDays);
                    file.WriteLine("System directory: " + sSystemDirectory);
                    file.WriteLine("Processor name: " + sProcessorName);
                    file.WriteLine("Working set: " + sWorkingSet);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("CULTURE INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Regional settings: " + sRegionalSettings);
                    file.WriteLine("Culture info: " + sCultureInfo);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Calendar format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Calendar type: " + gcRegional.ToString());
                    file.WriteLine("Algorithm type: " + gcRegional.AlgorithmType);
                    file.WriteLine("Max supported date time: " + gcRegional.MaxSupportedDateTime);
                    file.WriteLine("Min supported date time: " + gcRegional.MinSupportedDateTime);
                    file.WriteLine("Max two digits year: " + gcRegional.TwoDigitYearMax);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Date format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Long date format: " + dfiRegional.LongDatePattern);
                    file.WriteLine("Short date format: " + dfiRegional.ShortDatePattern);
                    file.WriteLine("Long time format: " + dfiRegional.LongTimePattern);
                    file.WriteLine("Short time format: " + dfiRegional.ShortTimePattern);
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Number format");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Positive sign: " + ((!sPositiveSign.Trim().Equals("")) ? sPositiveSign : "N/A") + " / Negative sign: " + ((!sNegativeSign.Trim().Equals("")) ? sNegativeSign : "N/A"));
                    file.WriteLine("Normal: " + sNumberFormat);
                    file.WriteLine("Currency: " + sCurrencyFormat);
                    file.WriteLine("Percent: " + sPercentFormat);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RETSCREEN INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("RETScreen directory: " + sRETScreenInstallationPath);
                    file.WriteLine("RETScreen programs directory: " + sRETScreenProgramsPath);
                    file.WriteLine("RETScreen version: " + sRETScreenVersion);
                    file.WriteLine("LocalMachine manual language: " + sManualInstallationLanguage);
                    file.WriteLine("User current manual language: " + sRETScreenManualLanguage);
                    file.WriteLine("User last RET file used: " + (!sLastRETFile.Trim().Equals("") ? sLastRETFile : "N/A"));
                    file.WriteLine("Buffered information (IN): " + sBufferIn);
                    file.WriteLine("Buffered information (OUT): " + sBufferOut);
                    file.WriteLine("Installation language: " + sRETScreenInstallLanguage);
                    file.WriteLine("User default language: " + sRETScreenDefaultLanguage);
                    file.WriteLine("User HWND combination: " + sUserHWND);
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("SUPPLEMENTARY INFORMATION");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    file.WriteLine("Supplementary informations: " + (!supplementaryInformation.Equals("") ? supplementaryInformation : "N/A"));
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RUNNING PROCESS AT START");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    for (int i = 0; i < processListAtStart.Count; i++)
                    {
                        file.WriteLine(processListAtStart[i].ToString());
                    }
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("===========================================================================================================");
                    file.WriteLine("RUNNING PROCESS AT CRASH");
                    file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                    // The crash-time list was taken at the start of writeErrorLog, just before
                    // this write.
                    for (int i = 0; i < processListAtCrash.Count; i++)
                    {
                        file.WriteLine(processListAtCrash[i].ToString());
                    }
                    file.WriteLine("===========================================================================================================");
                    if (messageList.Count > 0)
                    {
                        file.WriteLine("===========================================================================================================");
                        file.WriteLine("DETAILED PROCESS OF SELECTING OR OPENING A WORKBOOK");
                        file.WriteLine("-----------------------------------------------------------------------------------------------------------");
                        for (int i = 0; i < messageList.Count; i++)
                        {
                            file.WriteLine(messageList[i].ToString());
                        }
                        file.WriteLine("===========================================================================================================");
                    }
                    // Flushes and closes the appended report, as in the creation branch.
                    file.Close();
                }
			}
			catch
			{
			}
		}

        /// <summary>
        /// Chooses the text by exact comparison with the lowercased language. Any other value,
        /// including an empty language, shows the English message.
        /// </summary>
        private void showErrorMessage()
        {
            // setLanguage lowercases the value, so a caller passing "French" or "FRENCH" also gets
            // the French text.
            if (language.Equals("french"))
            {
                MessageBox.Show(sErrorMessages[0], "Rapport d'erreur RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(sErrorMessages[1], "RETScreen error reporting", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Message Trace methods

        /// <summary>
        /// Instance form of AddMessage; both add to the same list on the shared instance.
        /// </summary>
        public void addMessageSpecification(String message)
        {
            messageList.Add(message);
        }

        /// <summary>
        /// Static shortcut that creates the instance on first use. A trace message added before any
        /// other call therefore also triggers the startup snapshot.
        /// </summary>
        public static void AddMessage(String message)
        {
            getInstance().messageList.Add(message);
        }

        #endregion
    }
}
