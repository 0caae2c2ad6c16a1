using System.Windows.Forms;
using System.Drawing;


namespace ProjectForm
{
    partial class Welcome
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

        #region Designer-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Welcome));
            this.pb_Header = new System.Windows.Forms.PictureBox();
            this.btn_Arabic = new System.Windows.Forms.Button();
            this.btn_Chinese = new System.Windows.Forms.Button();
            this.btn_Danish = new System.Windows.Forms.Button();
            this.btn_Dutch = new System.Windows.Forms.Button();
            this.btn_English = new System.Windows.Forms.Button();
            this.btn_Finnish = new System.Windows.Forms.Button();
            this.btn_French = new System.Windows.Forms.Button();
            this.btn_German = new System.Windows.Forms.Button();
            this.btn_Greek = new System.Windows.Forms.Button();
            this.btn_Hindi = new System.Windows.Forms.Button();
            this.btn_Italian = new System.Windows.Forms.Button();
            this.btn_Japanese = new System.Windows.Forms.Button();
            this.btn_Korean = new System.Windows.Forms.Button();
            this.btn_Polish = new System.Windows.Forms.Button();
            this.btn_Portuguese = new System.Windows.Forms.Button();
            this.btn_Romanian = new System.Windows.Forms.Button();
            this.btn_Russian = new System.Windows.Forms.Button();
            this.btn_Spanish = new System.Windows.Forms.Button();
            this.btn_Swedish = new System.Windows.Forms.Button();
            this.btn_Telugu = new System.Windows.Forms.Button();
            this.btn_Bulgarian = new System.Windows.Forms.Button();
            this.btn_Farsi = new System.Windows.Forms.Button();
            this.btn_hungarian = new System.Windows.Forms.Button();
            this.btn_Czech = new System.Windows.Forms.Button();
            this.btn_Bengali = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Header)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_Header
            // 
            resources.ApplyResources(this.pb_Header, "pb_Header");
            this.pb_Header.Image = global::ProjectForm.Properties.Resources.Bandeau_langues;
            this.pb_Header.Name = "pb_Header";
            this.pb_Header.TabStop = false;
            // 
            // btn_Arabic
            // 
            this.btn_Arabic.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Arabic, "btn_Arabic");
            this.btn_Arabic.FlatAppearance.BorderColor = Color.White;
            this.btn_Arabic.ForeColor = Color.MidnightBlue;
            this.btn_Arabic.Name = "btn_Arabic";
            this.btn_Arabic.UseVisualStyleBackColor = true;
            this.btn_Arabic.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Arabic.Click += new System.EventHandler(this.btn_Click);
            this.btn_Arabic.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Chinese
            // 
            this.btn_Chinese.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Chinese, "btn_Chinese");
            this.btn_Chinese.FlatAppearance.BorderColor = Color.White;
            this.btn_Chinese.ForeColor = Color.MidnightBlue;
            this.btn_Chinese.Name = "btn_Chinese";
            this.btn_Chinese.UseVisualStyleBackColor = true;
            this.btn_Chinese.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Chinese.Click += new System.EventHandler(this.btn_Click);
            this.btn_Chinese.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Danish
            // 
            this.btn_Danish.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Danish, "btn_Danish");
            this.btn_Danish.FlatAppearance.BorderColor = Color.White;
            this.btn_Danish.ForeColor = Color.MidnightBlue;
            this.btn_Danish.Name = "btn_Danish";
            this.btn_Danish.UseVisualStyleBackColor = true;
            this.btn_Danish.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Danish.Click += new System.EventHandler(this.btn_Click);
            this.btn_Danish.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Dutch
            // 
            this.btn_Dutch.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Dutch, "btn_Dutch");
            this.btn_Dutch.FlatAppearance.BorderColor = Color.White;
            this.btn_Dutch.ForeColor = Color.MidnightBlue;
            this.btn_Dutch.Name = "btn_Dutch";
            this.btn_Dutch.UseVisualStyleBackColor = true;
            this.btn_Dutch.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Dutch.Click += new System.EventHandler(this.btn_Click);
            this.btn_Dutch.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_English
            // 
            this.btn_English.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_English, "btn_English");
            this.btn_English.FlatAppearance.BorderColor = Color.White;
            this.btn_English.ForeColor = Color.MidnightBlue;
            this.btn_English.Name = "btn_English";
            this.btn_English.UseVisualStyleBackColor = true;
            this.btn_English.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_English.Click += new System.EventHandler(this.btn_Click);
            this.btn_English.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Finnish
            // 
            this.btn_Finnish.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Finnish, "btn_Finnish");
            this.btn_Finnish.FlatAppearance.BorderColor = Color.White;
            this.btn_Finnish.ForeColor = Color.MidnightBlue;
            this.btn_Finnish.Name = "btn_Finnish";
            this.btn_Finnish.UseVisualStyleBackColor = true;
            this.btn_Finnish.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Finnish.Click += new System.EventHandler(this.btn_Click);
            this.btn_Finnish.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_French
            // 
            this.btn_French.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_French, "btn_French");
            this.btn_French.FlatAppearance.BorderColor = Color.White;
            this.btn_French.ForeColor = Color.MidnightBlue;
            this.btn_French.Name = "btn_French";
            this.btn_French.UseVisualStyleBackColor = true;
            this.btn_French.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_French.Click += new System.EventHandler(this.btn_Click);
            this.btn_French.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_German
            // 
            this.btn_German.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_German, "btn_German");
            this.btn_German.FlatAppearance.BorderColor = Color.White;
            this.btn_German.ForeColor = Color.MidnightBlue;
            this.btn_German.Name = "btn_German";
            this.btn_German.UseVisualStyleBackColor = true;
            this.btn_German.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_German.Click += new System.EventHandler(this.btn_Click);
            this.btn_German.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Greek
            // 
            this.btn_Greek.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Greek, "btn_Greek");
            this.btn_Greek.FlatAppearance.BorderColor = Color.White;
            this.btn_Greek.ForeColor = Color.MidnightBlue;
            this.btn_Greek.Name = "btn_Greek";
            this.btn_Greek.UseVisualStyleBackColor = true;
            this.btn_Greek.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Greek.Click += new System.EventHandler(this.btn_Click);
            this.btn_Greek.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Hindi
            // 
            this.btn_Hindi.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Hindi, "btn_Hindi");
            this.btn_Hindi.FlatAppearance.BorderColor = Color.White;
            this.btn_Hindi.ForeColor = Color.MidnightBlue;
            this.btn_Hindi.Name = "btn_Hindi";
            this.btn_Hindi.UseVisualStyleBackColor = true;
            this.btn_Hindi.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Hindi.Click += new System.EventHandler(this.btn_Click);
            this.btn_Hindi.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Italian
            // 
            this.btn_Italian.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Italian, "btn_Italian");
            this.btn_Italian.FlatAppearance.BorderColor = Color.White;
            this.btn_Italian.ForeColor = Color.MidnightBlue;
            this.btn_Italian.Name = "btn_Italian";
            this.btn_Italian.UseVisualStyleBackColor = true;
            this.btn_Italian.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Italian.Click += new System.EventHandler(this.btn_Click);
            this.btn_Italian.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Japanese
            // 
            this.btn_Japanese.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Japanese, "btn_Japanese");
            this.btn_Japanese.FlatAppearance.BorderColor = Color.White;
            this.btn_Japanese.ForeColor = Color.MidnightBlue;
            this.btn_Japanese.Name = "btn_Japanese";
            this.btn_Japanese.UseVisualStyleBackColor = true;
            this.btn_Japanese.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Japanese.Click += new System.EventHandler(this.btn_Click);
            this.btn_Japanese.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Korean
            // 
            this.btn_Korean.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Korean, "btn_Korean");
            this.btn_Korean.FlatAppearance.BorderColor = Color.White;
            this.btn_Korean.ForeColor = Color.MidnightBlue;
            this.btn_Korean.Name = "btn_Korean";
            this.btn_Korean.UseVisualStyleBackColor = true;
            this.btn_Korean.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Korean.Click += new System.EventHandler(this.btn_Click);
            this.btn_Korean.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Polish
            // 
            this.btn_Polish.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Polish, "btn_Polish");
            this.btn_Polish.FlatAppearance.BorderColor = Color.White;
            this.btn_Polish.ForeColor = Color.MidnightBlue;
            this.btn_Polish.Name = "btn_Polish";
            this.btn_Polish.UseVisualStyleBackColor = true;
            this.btn_Polish.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Polish.Click += new System.EventHandler(this.btn_Click);
            this.btn_Polish.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Portuguese
            // 
            this.btn_Portuguese.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Portuguese, "btn_Portuguese");
            this.btn_Portuguese.FlatAppearance.BorderColor = Color.White;
            this.btn_Portuguese.ForeColor = Color.MidnightBlue;
            this.btn_Portuguese.Name = "btn_Portuguese";
            this.btn_Portuguese.UseVisualStyleBackColor = true;
            this.btn_Portuguese.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Portuguese.Click += new System.EventHandler(this.btn_Click);
            this.btn_Portuguese.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Romanian
            // 
            this.btn_Romanian.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Romanian, "btn_Romanian");
            this.btn_Romanian.FlatAppearance.BorderColor = Color.White;
            this.btn_Romanian.ForeColor = Color.MidnightBlue;
            this.btn_Romanian.Name = "btn_Romanian";
            this.btn_Romanian.UseVisualStyleBackColor = true;
            this.btn_Romanian.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Romanian.Click += new System.EventHandler(this.btn_Click);
            this.btn_Romanian.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Russian
            // 
            this.btn_Russian.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Russian, "btn_Russian");
            this.btn_Russian.FlatAppearance.BorderColor = Color.White;
            this.btn_Russian.ForeColor = Color.MidnightBlue;
            this.btn_Russian.Name = "btn_Russian";
            this.btn_Russian.UseVisualStyleBackColor = true;
            this.btn_Russian.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Russian.Click += new System.EventHandler(this.btn_Click);
            this.btn_Russian.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Spanish
            // 
            this.btn_Spanish.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Spanish, "btn_Spanish");
            this.btn_Spanish.FlatAppearance.BorderColor = Color.White;
            this.btn_Spanish.ForeColor = Color.MidnightBlue;
            this.btn_Spanish.Name = "btn_Spanish";
            this.btn_Spanish.UseVisualStyleBackColor = true;
            this.btn_Spanish.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Spanish.Click += new System.EventHandler(this.btn_Click);
            this.btn_Spanish.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Swedish
            // 
            this.btn_Swedish.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Swedish, "btn_Swedish");
            this.btn_Swedish.FlatAppearance.BorderColor = Color.White;
            this.btn_Swedish.ForeColor = Color.MidnightBlue;
            this.btn_Swedish.Name = "btn_Swedish";
            this.btn_Swedish.UseVisualStyleBackColor = true;
            this.btn_Swedish.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Swedish.Click += new System.EventHandler(this.btn_Click);
            this.btn_Swedish.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Telugu
            // 
            this.btn_Telugu.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Telugu, "btn_Telugu");
            this.btn_Telugu.FlatAppearance.BorderColor = Color.White;
            this.btn_Telugu.ForeColor = Color.MidnightBlue;
            this.btn_Telugu.Name = "btn_Telugu";
            this.btn_Telugu.UseVisualStyleBackColor = true;
            this.btn_Telugu.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Telugu.Click += new System.EventHandler(this.btn_Click);
            this.btn_Telugu.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Bulgarian
            // 
            this.btn_Bulgarian.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Bulgarian, "btn_Bulgarian");
            this.btn_Bulgarian.FlatAppearance.BorderColor = Color.White;
            this.btn_Bulgarian.ForeColor = Color.MidnightBlue;
            this.btn_Bulgarian.Name = "btn_Bulgarian";
            this.btn_Bulgarian.UseVisualStyleBackColor = true;
            this.btn_Bulgarian.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Bulgarian.Click += new System.EventHandler(this.btn_Click);
            this.btn_Bulgarian.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Farsi
            // 
            this.btn_Farsi.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Farsi, "btn_Farsi");
            this.btn_Farsi.FlatAppearance.BorderColor = Color.White;
            this.btn_Farsi.ForeColor = Color.MidnightBlue;
            this.btn_Farsi.Name = "btn_Farsi";
            this.btn_Farsi.UseVisualStyleBackColor = true;
            this.btn_Farsi.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Farsi.Click += new System.EventHandler(this.btn_Click);
            this.btn_Farsi.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_hungarian
            // 
            this.btn_hungarian.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_hungarian, "btn_hungarian");
            this.btn_hungarian.FlatAppearance.BorderColor = Color.White;
            this.btn_hungarian.ForeColor = Color.MidnightBlue;
            this.btn_hungarian.Name = "btn_hungarian";
            this.btn_hungarian.UseVisualStyleBackColor = true;
            this.btn_hungarian.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_hungarian.Click += new System.EventHandler(this.btn_Click);
            this.btn_hungarian.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Czech
            // 
            this.btn_Czech.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Czech, "btn_Czech");
            this.btn_Czech.FlatAppearance.BorderColor = Color.White;
            this.btn_Czech.ForeColor = Color.MidnightBlue;
            this.btn_Czech.Name = "btn_Czech";
            this.btn_Czech.UseVisualStyleBackColor = true;
            this.btn_Czech.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Czech.Click += new System.EventHandler(this.btn_Click);
            this.btn_Czech.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // btn_Bengali
            // 
            this.btn_Bengali.BackgroundImage = global::ProjectForm.Properties.Resources.singlebutton;
            resources.ApplyResources(this.btn_Bengali, "btn_Bengali");
            this.btn_Bengali.FlatAppearance.BorderColor = Color.White;
            this.btn_Bengali.ForeColor = Color.MidnightBlue;
            this.btn_Bengali.Name = "btn_Bengali";
            this.btn_Bengali.UseVisualStyleBackColor = true;
            this.btn_Bengali.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            this.btn_Bengali.Click += new System.EventHandler(this.btn_Click);
            this.btn_Bengali.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
            // 
            // Welcome
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_Telugu);
            this.Controls.Add(this.btn_Swedish);
            this.Controls.Add(this.btn_Spanish);
            this.Controls.Add(this.btn_Russian);
            this.Controls.Add(this.btn_Romanian);
            this.Controls.Add(this.btn_Portuguese);
            this.Controls.Add(this.btn_Polish);
            this.Controls.Add(this.btn_Korean);
            this.Controls.Add(this.btn_Japanese);
            this.Controls.Add(this.btn_Italian);
            this.Controls.Add(this.btn_hungarian);
            this.Controls.Add(this.btn_Hindi);
            this.Controls.Add(this.btn_Greek);
            this.Controls.Add(this.btn_German);
            this.Controls.Add(this.btn_French);
            this.Controls.Add(this.btn_Finnish);
            this.Controls.Add(this.btn_Farsi);
            this.Controls.Add(this.btn_English);
            this.Controls.Add(this.btn_Dutch);
            this.Controls.Add(this.btn_Danish);
            this.Controls.Add(this.btn_Czech);
            this.Controls.Add(this.btn_Chinese);
            this.Controls.Add(this.btn_Bulgarian);
            this.Controls.Add(this.btn_Bengali);
            this.Controls.Add(this.btn_Arabic);
            this.Controls.Add(this.pb_Header);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Welcome";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.pb_Header)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pb_Header;
        private System.Windows.Forms.Button btn_Arabic;
        private System.Windows.Forms.Button btn_Chinese;
        private System.Windows.Forms.Button btn_Danish;
        private System.Windows.Forms.Button btn_Dutch;
        private System.Windows.Forms.Button btn_English;
        private System.Windows.Forms.Button btn_Finnish;
        private System.Windows.Forms.Button btn_French;
        private System.Windows.Forms.Button btn_German;
        private System.Windows.Forms.Button btn_Greek;
        private System.Windows.Forms.Button btn_Hindi;
        private System.Windows.Forms.Button btn_Italian;
        private System.Windows.Forms.Button btn_Japanese;
        private System.Windows.Forms.Button btn_Korean;
        private System.Windows.Forms.Button btn_Polish;
        private System.Windows.Forms.Button btn_Portuguese;
        private System.Windows.Forms.Button btn_Romanian;
        private System.Windows.Forms.Button btn_Russian;
        private System.Windows.Forms.Button btn_Spanish;
        private System.Windows.Forms.Button btn_Swedish;
        private System.Windows.Forms.Button btn_Telugu;
        private System.Windows.Forms.Button btn_Bulgarian;
        private System.Windows.Forms.Button btn_Farsi;
        private System.Windows.Forms.Button btn_hungarian;
        private System.Windows.Forms.Button btn_Czech;
        private System.Windows.Forms.Button btn_Bengali;

    }
}
