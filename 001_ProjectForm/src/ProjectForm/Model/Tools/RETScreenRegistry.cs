/*
 * Reads and writes named registry values for the application. Each RETScreenRegKey pairs a root
 * hive, a subkey path and a value name. RETScreenRegistry joins the root and path into the full
 * key name that Registry.GetValue and SetValue expect, and it uses ToString as the value name.
 * Most keys sit under the application's own path in the current-user or local-machine hive. The
 * Excel entries point at Office and App Paths keys instead.
 */
namespace ProjectForm.Model.Tools {
    using Microsoft.Win32;

    class RETScreenRegistry {
		public static void WriteRSKey(RETScreenRegKey RSRegistryKey, string sValue) {
			// SetValue creates the key if it is missing and stores the text as a string value; it
			// throws if the process lacks write rights, which is common for local-machine keys.
			Registry.SetValue(RSRegistryKey.getRegistryPath(), RSRegistryKey.ToString(), sValue);
		}

		public static object ReadRSKey(RETScreenRegKey RSRegistryKey) {
			object oValue = null;
			// GetValue returns the default "" when the key exists but the value does not, and null
			// when the key itself is missing; turning null into "" lets callers call ToString on
			// the result without a null check.
			oValue = Registry.GetValue(RSRegistryKey.getRegistryPath(), RSRegistryKey.ToString(), "");
			if (oValue == null) {
				oValue = "";
			}
			return oValue;
		}
    }

    /// <summary>
    /// Works like a closed enumeration: both constructors are private, so the static instances
    /// below are the only keys that can exist.
    /// </summary>
    sealed class RETScreenRegKey {
        private const string sRegistryPath = @"SOFTWARE\RETScreen\RETScreen4\";
        private RegistryKey theRegistry;

        public static RETScreenRegKey UserAppDataVersion = new RETScreenRegKey(Registry.CurrentUser, "AppDataInstallVersion");
        public static RETScreenRegKey UserInstallLang = new RETScreenRegKey(Registry.CurrentUser, "installLang");
        public static RETScreenRegKey UserInBuffer = new RETScreenRegKey(Registry.CurrentUser, "InBuffer");
        public static RETScreenRegKey UserOutBuffer = new RETScreenRegKey(Registry.CurrentUser, "OutBuffer");
        public static RETScreenRegKey UserLastSavedRET = new RETScreenRegKey(Registry.CurrentUser, "lastSavedRet");
        public static RETScreenRegKey UserLastProjectID = new RETScreenRegKey(Registry.CurrentUser, "lastProjectID");
        public static RETScreenRegKey UserManualLang = new RETScreenRegKey(Registry.CurrentUser, "ManualLang");
        public static RETScreenRegKey UserDefaultLang = new RETScreenRegKey(Registry.CurrentUser, "UserDefaultLanguage");
        public static RETScreenRegKey UserHWND_Combination = new RETScreenRegKey(Registry.CurrentUser, "HWND_Combination");
        public static RETScreenRegKey MachineInstallLang = new RETScreenRegKey(Registry.LocalMachine, "installLang");
        public static RETScreenRegKey MachineInstallPath = new RETScreenRegKey(Registry.LocalMachine, "InstallPath");
        public static RETScreenRegKey MachineInstallVersion = new RETScreenRegKey(Registry.LocalMachine, "InstallVersion");
        public static RETScreenRegKey MachineManualLang = new RETScreenRegKey(Registry.LocalMachine, "ManualLang");
        public static RETScreenRegKey MachineProgramPath = new RETScreenRegKey(Registry.LocalMachine, "ProgramPath");
        public static RETScreenRegKey Excel12InstallPath = new RETScreenRegKey(Registry.LocalMachine, "Path", (@"SOFTWARE\Microsoft\Office\12.0\Excel\InstallRoot\"));
        public static RETScreenRegKey Excel11InstallPath = new RETScreenRegKey(Registry.LocalMachine, "Path", @"SOFTWARE\Microsoft\Office\11.0\Excel\InstallRoot\");
        public static RETScreenRegKey Excel10InstallPath = new RETScreenRegKey(Registry.LocalMachine, "Path", @"SOFTWARE\Microsoft\Office\10.0\Excel\InstallRoot\");
        public static RETScreenRegKey Excel9InstallPath = new RETScreenRegKey(Registry.LocalMachine, "Path", @"SOFTWARE\Microsoft\Office\9.0\Excel\InstallRoot\");

        public static RETScreenRegKey MachineInstallUpdate = new RETScreenRegKey(Registry.LocalMachine, "Update");
        public static RETScreenRegKey MachineInstallNewXml = new RETScreenRegKey(Registry.LocalMachine, "NewXml");
        public static RETScreenRegKey MachineInstallOldXml = new RETScreenRegKey(Registry.LocalMachine, "OldXml");
        public static RETScreenRegKey MachineInstallUpdateDir = new RETScreenRegKey(Registry.LocalMachine, "UpdateDir");
        public static RETScreenRegKey UserLastCmd = new RETScreenRegKey(Registry.CurrentUser, "LastCmd");

        /// <summary>
        /// An empty value name reads the key's default value, which for an App Paths entry holds
        /// the full path of the executable; GetExcelVersion reads these two keys.
        /// </summary>
        public static RETScreenRegKey ExcelUserInstallPath = new RETScreenRegKey(Registry.CurrentUser, "", @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe");
        public static RETScreenRegKey ExcelMachineInstallPath = new RETScreenRegKey(Registry.LocalMachine, "", @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe");

        private string theValueName = "";
        private string thePath = "";

        /// <summary>
        /// Keys built with this form all use the application's shared registry path.
        /// </summary>
        private RETScreenRegKey(RegistryKey Registry, string sValueName) {
            this.theValueName = sValueName;
            this.theRegistry = Registry;
            this.thePath = sRegistryPath;
        }

        private RETScreenRegKey(RegistryKey registry, string valueName, string registryPath) {
            this.theValueName = valueName;
            this.theRegistry = registry;
            this.thePath = registryPath;
        }

        override public string ToString() {
            return this.theValueName;
        }

        public string getRegistryPath() {
            // RegistryKey.ToString gives the hive name, so UserInstallLang gives
            // "HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4\" as its key name, with
            // "installLang" as its value name.
            return (this.theRegistry + @"\" + this.thePath);
        }
    }
}
