/*
 * A language picker dialog: every language button shares one click handler, which takes the
 * language from the button's control name, stores it as the user's default in the registry,
 * translates and saves the workbook, and then hides the form. The mouse enter and leave handlers
 * swap each button's background image between the normal and pressed versions.
 */
using ProjectForm.Model.Tools;
using System;
using System.Windows.Forms;

namespace ProjectForm
{
    /// <summary>
    /// This class is the dialog box where, the user can select
    /// a language for the UI
    /// </summary>
    public partial class Welcome : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the language suffix of the last button clicked, set in btn_Click just before run
        /// reads it.
        /// </summary>
        private string sChosenLanguage;
        public Welcome()
        {
            InitializeComponent();
  
        }

        #region Language Selection

        /// <summary>
        /// The order matters: the registry write comes first, then the workbook is translated, then
        /// it is saved. It ends by restoring the wait cursor that btn_Click set, and it hides the
        /// form rather than closing it.
        /// </summary>
        private void run()
        {
            RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserDefaultLang, sChosenLanguage);

            RETScreenWorkbook.getInstance().translateWorkbook(sChosenLanguage);
            RETScreenWorkbook.getInstance().SaveInApplicationData();

            Cursor.Current = Cursors.Default;
            this.Hide();

        }

        /// <summary>
        /// Changes the UI language to the one named by the clicked button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Strips the four-character "btn_" prefix, so "btn_French" becomes "French". The
            // suffix keeps the control's own casing, so "btn_hungarian" gives "hungarian".
            sChosenLanguage = ((Control)sender).Name.Substring(4);

            run();

        }

        #endregion


        /// <summary>
        /// Changes the backgroundImage of the button, when it is mouseovered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton_pressed;
        }

        /// <summary>
        /// Changes the BackgroundImage of the button, when it is no longer mouseovered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
        }
      

    
    }
}
