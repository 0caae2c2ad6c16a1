namespace FC.ui
{
    partial class WaitForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm));
            this.theWaitLabel = new System.Windows.Forms.Label();
            this.theOkButton = new System.Windows.Forms.Button();
            this.theDetailsBt = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.statImg = new System.Windows.Forms.PictureBox();
            this.theActionLabel = new System.Windows.Forms.Label();
            this.theProgressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statImg)).BeginInit();
            this.SuspendLayout();
            // 
            // theWaitLabel
            // 
            this.theWaitLabel.Location = new System.Drawing.Point(36, 88);
            this.theWaitLabel.Name = "theWaitLabel";
            this.theWaitLabel.Size = new System.Drawing.Size(403, 43);
            this.theWaitLabel.TabIndex = 0;
            this.theWaitLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // theOkButton
            // 
            this.theOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.theOkButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theOkButton.Location = new System.Drawing.Point(199, 190);
            this.theOkButton.Name = "theOkButton";
            this.theOkButton.Size = new System.Drawing.Size(75, 23);
            this.theOkButton.TabIndex = 1;
            this.theOkButton.Text = "Ok";
            this.theOkButton.UseVisualStyleBackColor = true;
            // 
            // theDetailsBt
            // 
            this.theDetailsBt.Location = new System.Drawing.Point(364, 190);
            this.theDetailsBt.Name = "theDetailsBt";
            this.theDetailsBt.Size = new System.Drawing.Size(75, 23);
            this.theDetailsBt.TabIndex = 2;
            this.theDetailsBt.Text = "Details";
            this.theDetailsBt.UseVisualStyleBackColor = true;
            this.theDetailsBt.Click += new System.EventHandler(this.theDetailsBt_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = FileCopier.Properties.Resources.header_55;
            this.pictureBox1.Location = new System.Drawing.Point(-150, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(602, 55);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // statImg
            // 
            this.statImg.Image = FileCopier.Properties.Resources.NoAction;
            this.statImg.Location = new System.Drawing.Point(12, 88);
            this.statImg.Name = "statImg";
            this.statImg.Size = new System.Drawing.Size(18, 19);
            this.statImg.TabIndex = 4;
            this.statImg.TabStop = false;
            this.statImg.Visible = false;
            // 
            // theActionLabel
            // 
            this.theActionLabel.Location = new System.Drawing.Point(36, 131);
            this.theActionLabel.Name = "theActionLabel";
            this.theActionLabel.Size = new System.Drawing.Size(403, 23);
            this.theActionLabel.TabIndex = 5;
            this.theActionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // theProgressBar
            // 
            this.theProgressBar.Location = new System.Drawing.Point(39, 157);
            this.theProgressBar.Name = "theProgressBar";
            this.theProgressBar.Size = new System.Drawing.Size(400, 19);
            this.theProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.theProgressBar.TabIndex = 6;
            // 
            // WaitForm
            // 
            this.AcceptButton = this.theOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 223);
            this.Controls.Add(this.theProgressBar);
            this.Controls.Add(this.theActionLabel);
            this.Controls.Add(this.statImg);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.theDetailsBt);
            this.Controls.Add(this.theOkButton);
            this.Controls.Add(this.theWaitLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RETScreen";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label theWaitLabel;
        private System.Windows.Forms.Button theOkButton;
        private System.Windows.Forms.Button theDetailsBt;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox statImg;
        private System.Windows.Forms.Label theActionLabel;
        private System.Windows.Forms.ProgressBar theProgressBar;
    }
}
