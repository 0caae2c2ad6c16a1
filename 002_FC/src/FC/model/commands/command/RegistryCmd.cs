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
			// restores what was there at construction time; a missing key or value reads as null.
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
			Microsoft.Win32.Registry.SetValue(keyName, valueName, oldValue);
		}

		public override void Finnish()
		{

		}

		public override string GetStatusMessage() {
			return Languages.CurrentLanguage.UpdatingWord
					+Languages.CurrentLanguage.RegistryWord;
		}
	}
}
