/*
 * Entry point of the updater: picks English or French from the machine install language registry
 * value, then passes the parsed command-line arguments to the controller and runs it. Any
 * exception that reaches Main resets the machine Update registry value to 0 and is shown in an
 * error box captioned with ErrorWord.
 */
using System;
using System.Windows.Forms;
using FC.control;
using FC.model;
using FC.model.registry;
using FC.model.language;

namespace FC {
    public static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args) {
            try {
                SetLanguage();
                FCControler aControler = new FCControler(new Arguments(args));
                aControler.Run();
            } catch (Exception e) {
                RSRegistry.write(RSRegistryKey.MachineInstallUpdate, 0);
                MessageBox.Show(
                    e.Message,
                    Languages.CurrentLanguage.ErrorWord,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private static readonly string RETSCREEN_PROCESS_NAME = "RETScreen";

        public static void SetLanguage() {
            string language =
             RSRegistry.readText(RSRegistryKey.MachineInstallLang);
            // Case-insensitive match on French's ID; any other stored value selects English.
            if (language.ToLower().Equals(
                    French.ID.ToString().ToLower())) {
                Languages.Register(new French());
                Languages.SetLanguage(French.ID);
            } else {
                Languages.Register(new English());
                Languages.SetLanguage(English.ID);
            }
        }
    }
}
