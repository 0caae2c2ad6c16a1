/*
 * Fixed set of registry locations that the updater reads and writes, each a key path from the
 * resource file plus a value name. Machine-wide entries use the RS4HKLM resource, and the last
 * command uses RS4HKCU.
 */
namespace FC.model.registry {
	/// <summary>
	/// Can't use an enum because the keys and values are referenced with a
	///  string from Resx translation file.
	/// </summary>
	public sealed class RSRegistryKey {
		
		// + Value definition -------------------------------------------------
		
		static public RSRegistryKey MachineInstallLang =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKLM, "installLang");
		static public RSRegistryKey MachineInstallPath =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKLM, "InstallPath");
		static public RSRegistryKey MachineInstallVersion =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKLM, "InstallVersion");
		static public RSRegistryKey MachineInstallProgramPath =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKLM, "ProgramPath");
		/// <summary>
		/// Program writes 0 here when the run fails.
		/// </summary>
		static public RSRegistryKey MachineInstallUpdate =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKLM, "Update");
		static public RSRegistryKey UserLastCmd =
				new RSRegistryKey(FileCopier.Properties.Resources.RS4HKCU, "LastCmd");

		/// <summary>
		/// Private, so the static fields above are the only instances.
		/// </summary>
		private RSRegistryKey(string aKeyName, string aValueName) {
			theKeyName = aKeyName;
			theValueName = aValueName;
		}
		
		/// <summary>
		/// Joins key and value with a backslash, e.g. key path K and value Update give "K\Update".
		/// </summary>
		public override string ToString() {
			return theKeyName + "\\" + theValueName;
		}
		
		
		// + Getters ------------------------------------------------------------
		public string getKeyName() {
			return this.theKeyName;
		}
		
		public string getValueName() {
			return this.theValueName;
		}

		// + Instance variables -------------------------------------------------
		private string theKeyName;
		private string theValueName;
	}
}
