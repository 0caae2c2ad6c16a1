/*
 * Shows the progress of an update run while the work happens on another thread. Every public
 * setter hands its change to the UI thread through Invoke and waits for it. The window opens with
 * its close menu item removed and the OK and Details buttons hidden, so the user cannot dismiss it
 * mid-run. Callers feed status text, action text and progress, then finish with SetStatus,
 * SetFormDoneSize or HandleErrors; the last one keeps the error list that the Details button later
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FC.ui
{
    public partial class WaitForm : Form
    {
        private const Int32 MF_BYPOSITION = 0x400;
        /// <summary>
        /// Holds the very list passed to HandleErrors, not a copy, so later changes the caller
        /// makes to that list show up in Details.
        /// </summary>
        List<String> errorList = new List<string>();
        Details theDetailsForm;

        public enum Status
        {
            Ok,  
            Error,
            None
        };

        #region Native methods signature
        [DllImport("User32")]
        private extern static Int32 RemoveMenu(
            IntPtr hMenu,
            Int32 nPosition,
            Int32 wFlags);

        [DllImport("User32")]
        private extern static IntPtr GetSystemMenu(
            IntPtr hWnd,
            bool bRevert);

        [DllImport("User32")]
        private extern static Int32 GetMenuItemCount(
            IntPtr hWnd);
        #endregion

        public WaitForm()
        {
            InitializeComponent();
            HideXButton();
            theOkButton.Visible = false;
            theDetailsBt.Visible = false;
        }

        /// <summary>
        /// Hide the x button from the title bar.
        /// </summary>
        private void HideXButton()
        {
            // Reading Handle creates the native window if it does not exist yet; passing false
            // returns the live window menu instead of resetting it.
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            int menuItemCount = GetMenuItemCount(hMenu);
            // The last item of the standard window menu is Close, and removing it by position also
            // disables the title bar close button.
            RemoveMenu(hMenu, menuItemCount - 1, MF_BYPOSITION);
        }

        /// <summary>
        /// Set the wait label text
        /// </summary>
        /// <param name="text">Text to set.</param>
        public void SetStatusText(String text)
        {
            // Invoke runs the change on the UI thread and blocks the caller until it is done; it
            // throws if the form has no handle yet or is disposed.
            this.Invoke((MethodInvoker)delegate
            {
                theWaitLabel.Text = text;
            });
        }

        /// <summary>
        /// Set the action label text
        /// </summary>
        /// <param name="text">Text to set.</param>
        public void SetActionText(String text)
        {
            this.Invoke((MethodInvoker)delegate
            {
                theActionLabel.Text = text;
            });
        }

        /// <summary>
        /// Set the progress bar value.
        /// </summary>
        /// <param name="pourcent"></param>
        public void SetProgressBarValue(int pourcent)
        {
            this.Invoke((MethodInvoker)delegate
            {
                // The value must lie within the bar's Minimum and Maximum (0 to 100 unless
                // changed), or the setter throws ArgumentOutOfRangeException.
                theProgressBar.Value = pourcent;
            });
        }

        public void SetProgressBarStyle(ProgressBarStyle style)
        {
            this.Invoke((MethodInvoker)delegate
            {
                theProgressBar.Style = style;
            });
        }

        /// <summary>
        /// Depending of the status, make visible the right window component.
        /// </summary>
        /// <param name="stat"></param>
        public void SetStatus(Status stat)
        {
            this.Invoke((MethodInvoker)delegate
            {
                switch (stat)
                {
                    case Status.Ok:
                        {
                            statImg.Image = FileCopier.Properties.Resources.OK;
                            statImg.Visible = true;
                            GetOkButton().Visible = true;
                            // The window height becomes 177; the OK button is anchored to the
                            // bottom edge, so it moves up with the resize.
                            this.Height = 177;
                            theActionLabel.Visible = false;
                            // CurrentLanguage is null until Languages.SetLanguage runs, so
                            // reaching this line earlier throws inside the Invoke.
                            theWaitLabel.Text = FC.model.language.Languages.CurrentLanguage.UpdateComplete;
                        } break;
                    // Error only swaps the icon and reveals OK, keeping the current texts and
                    // size.
                    case Status.Error:
                        {
                            statImg.Image = FileCopier.Properties.Resources.NoAction;
                            statImg.Visible = true;
                            GetOkButton().Visible = true;
                        } break;
                    case Status.None:
                        {
                            statImg.Visible = false;
                            GetOkButton().Visible = false;
                        } break;
                }
            });
        }

        public void SetBtOkVisible(bool isVisible)
        {
            this.Invoke((MethodInvoker)delegate
            {
                theOkButton.Visible=isVisible;
            });
        }

        public Button GetOkButton()
        {
            // Returned without Invoke, so the caller must touch the button only from the UI
            // thread, as SetStatus does inside its delegate.
            return theOkButton;
        }

        public void HandleErrors(List<String> errors)
        {
            this.Invoke((MethodInvoker)delegate
            {
                errorList = errors;
                theDetailsBt.Visible = true;
                theOkButton.Visible = true;
            });
        }

        private void theDetailsBt_Click(object sender, EventArgs e)
        {
            // A new Details window is created on every click and shown modeless with this form as
            // owner, so several can be open at once.
            theDetailsForm = new Details();
            theDetailsForm.GetCloseButton().Text = FC.model.language.Languages.CurrentLanguage.CloseWord;
            theDetailsForm.SetList(errorList);
            theDetailsForm.Show(this);
        }

        public void Say(String msg, String title)
        {
            Say(msg, title, MessageBoxIcon.Information);
        }

        public void Say(String msg, String title, MessageBoxIcon icon)
        {
            this.Invoke((MethodInvoker)delegate
            {
                // Shown on the UI thread with this form as owner, so the calling worker thread
                // stays blocked until the user closes the box.
                MessageBox.Show(this, msg, title, MessageBoxButtons.OK, icon); 
            });
        }

        public void SetFormDoneSize()
        {
            this.Invoke((MethodInvoker)delegate
            {
                this.Height = 43;
                theActionLabel.Visible = false;
            });
        }
    }
}
