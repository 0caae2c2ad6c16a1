namespace FC.ui {
    partial class Details {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Details));
            this.panel1 = new System.Windows.Forms.Panel();
            this.theCloseButton = new System.Windows.Forms.Button();
            this.theDetailsRTB = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.theCloseButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 264);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(737, 47);
            this.panel1.TabIndex = 1;
            // 
            // theCloseButton
            // 
            this.theCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.theCloseButton.Location = new System.Drawing.Point(302, 12);
            this.theCloseButton.Name = "theCloseButton";
            this.theCloseButton.Size = new System.Drawing.Size(58, 23);
            this.theCloseButton.TabIndex = 0;
            this.theCloseButton.Text = "button1";
            this.theCloseButton.UseVisualStyleBackColor = true;
            this.theCloseButton.Click += new System.EventHandler(this.theCloseButton_Click);
            // 
            // theDetailsRTB
            // 
            this.theDetailsRTB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.theDetailsRTB.Location = new System.Drawing.Point(0, 0);
            this.theDetailsRTB.Name = "theDetailsRTB";
            this.theDetailsRTB.Size = new System.Drawing.Size(737, 264);
            this.theDetailsRTB.TabIndex = 2;
            this.theDetailsRTB.Text = "";
            // 
            // Details
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 311);
            this.Controls.Add(this.theDetailsRTB);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Details";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Details";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button theCloseButton;
        private System.Windows.Forms.RichTextBox theDetailsRTB;
    }
}
