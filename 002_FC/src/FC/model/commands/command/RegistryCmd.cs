/*
 * Undoable command that sets one registry value and keeps the previous value, so a rollback can
 * write it back.
 */
using FC.model.language;

namespace FC.model.commands.command {
	public class RegistryCmd : Command {
		private string keyName;
		private string valueName;
		private object newValue;
		private object oldValue;

		public RegistryCmd(
		                   string keyName,
		                   string valueName,
		                   object newValue)
		            {
			this.keyName = keyName;
			this.valueName = valueName;
			this.newValue = newValue;
			// The old value is read when the command is created, not when it runs, so Undo
			// restores what was there at construction time; a missing key or value reads as null, and
			// Undo then deletes the value.
			this.oldValue =
				Microsoft.Win32.Registry.GetValue(
					keyName, valueName, null);
		}

		public override void Execute()
		{
			Microsoft.Win32.Registry.SetValue(keyName, valueName, newValue);
		}

		public override void Undo()
		{
			if (oldValue != null)
			{
				Microsoft.Win32.Registry.SetValue(keyName, valueName, oldValue);
			}
			else
			{
				// A value that did not exist before is deleted, since SetValue refuses null. The
				// root name maps to its hive, e.g. HKEY_LOCAL_MACHINE to LocalMachine.
				string[] theParts = keyName.Split(new char[] { '\\' }, 2);
				Microsoft.Win32.RegistryHive theHive = (Microsoft.Win32.RegistryHive)System.Enum.Parse(typeof(Microsoft.Win32.RegistryHive), theParts[0].Replace("HKEY_", "").Replace("_", ""), true);
				using (Microsoft.Win32.RegistryKey theKey = Microsoft.Win32.RegistryKey.OpenBaseKey(theHive, Microsoft.Win32.RegistryView.Default).OpenSubKey(theParts[1], true))
					if (theKey != null)
						theKey.DeleteValue(valueName, false);
			}
		}

		public override void Finish()
		{

		}

		public override string GetStatusMessage() {
			return Languages.CurrentLanguage.UpdatingWord
					+Languages.CurrentLanguage.RegistryWord;
		}
	}
}
