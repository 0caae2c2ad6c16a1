/*
 * Window that shows a list of text lines in a rich text box and exposes its close button to the
 * caller.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FC.ui {
    public partial class Details : Form {
        public Details() {
            InitializeComponent();
        }

        /// <summary>
        /// Clears earlier text first, so each call replaces the list; each entry goes on its own
        /// line.
        /// </summary>
        public void SetList(List<String> list) {
        	theDetailsRTB.Text="";
            foreach (String aStr in list)
            	theDetailsRTB.AppendText(aStr+Environment.NewLine);
        }

        public Button GetCloseButton() {
            return theCloseButton;
        }

        private void theCloseButton_Click(object sender, EventArgs e) {
            Close();
        }
    }
}
