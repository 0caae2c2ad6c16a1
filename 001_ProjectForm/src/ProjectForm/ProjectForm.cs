/*
 * Lets the user pick a template, a case study or a project from a chosen .RET file, and passes
 * that choice to DataExtractor.loadProjectIntoExcel. The constructor runs its steps in a fixed
 * order, because each needs the one before: build the three lists' columns from the RS1
 * ProjectData table, mark key columns hidden, fill the lists, then restore the saved sort and
 * column settings. OK, double-click and Enter all first run any deletions marked in the RET list.
 * If nothing was deleted, they load the selected row; if something was, they close the form. One
 * ListViewColumnSorter is shared by all three lists. Closing only hides the form unless the
 * controller or a registered window message asks for a real close.
 */
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Data;

using System;
using System.Runtime.InteropServices;
using ProjectForm.Model.Data;
using ProjectForm.Controlor.Interface;
using ProjectForm.Model.Database;
using ProjectForm.Model.Tools;
using ProjectForm.Model.Settings;
using SaveListView;

namespace ProjectForm
{
    /// <summary>
    /// Form used to select the project to open.
    /// </summary>
    public class ProjectForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// WndProc force-closes the form when it receives the message id that RegisterWindowMessage
        /// returns for this string.
        /// </summary>
        public static readonly String RETSCREEN_CLOSE_MSG = "CLOSE_RETSCREEN";
        private const String STR_RS1_NAME = "RETScreen4.RS1";
        /// <summary>
        /// Project id that sendInformationToRETScreen uses when the selected list has no
        /// "projectId" column.
        /// </summary>
        private const String STR_DEFAULT_PROJECT_ID = "0";
        /// <summary>
        /// Help topic id used when no help id can be read from the selection. btnHelp_Click wraps
        /// it as "html\hs" + id + ".htm".
        /// </summary>
        private const String STR_DEFAULT_HELP_ID = "6000000";

        /// <summary>
        /// Holds components created by the designer, such as the image list and the header context
        /// menu. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.OpenFileDialog dlgOpenFile;
        private System.Windows.Forms.ImageList imlButtonIcon;
        /// <summary>
        /// Created disabled and hidden in InitializeComponent, and set as the form's MainMenuStrip.
        /// </summary>
        private System.Windows.Forms.MenuStrip mnsShowGridColumn;
        /// <summary>
        /// setMenu gives it one checkable item per MapData row plus a gridline toggle.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ViewToolStripMenuItem;
        private System.Windows.Forms.TabControl tcProject;
        private System.Windows.Forms.TabPage tabCaseStudy;
        private System.Windows.Forms.TabPage tabRET;
        /// <summary>
        /// Disabled, so only code writes to it. It shows the loaded .RET path. When it is empty,
        /// tcProject_SelectedIndexChanged treats it as "no file chosen yet".
        /// </summary>
        private System.Windows.Forms.TextBox tbPath;
        /// <summary>
        /// Case study list, filled from the RS1 data set's ProjectData table.
        /// </summary>
        private PrintableListView.PrintableListView lsvProject;
        /// <summary>
        /// User project list, filled from the RET data set. Its header row stays hidden until
        /// fillListView loads a RET file. Rows marked for deletion are tracked in
        /// alProjectToDelete.
        /// </summary>
        private PrintableListView.PrintableListView lsvProjectsRET;
        private System.Windows.Forms.PictureBox pbHeader;
        private System.Windows.Forms.PictureBox pbPartnersLogo;
        private System.Windows.Forms.TabPage tabNew;
        /// <summary>
        /// Enabled only while alProjectToDelete has entries. Every path that empties that list also
        /// disables this button.
        /// </summary>
        private System.Windows.Forms.Button btnDelConfirm;
        /// <summary>
        /// Template list, filled from the RS1 data set's TemplateData table. btnNew_Click always
        /// opens its first row.
        /// </summary>
        private PrintableListView.PrintableListView lsvTemplate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnNew;
        /// <summary>
        /// Shared by all three lists. cmsHeader_Opening rebuilds its items on every opening for
        /// whichever tab is selected.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsHeader;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Hidden at start. SetUpdateLinkVisible, or the updateLinkVisible delegate, shows or hides
        /// it.
        /// </summary>
        private System.Windows.Forms.LinkLabel theUpdateAvailableLink;

        #region Variables
        //Data members related to databases
        private DataManager dtmData;
        /// <summary>
        /// Supplies both data sets (RS1 for templates and case studies, RET for user projects), the
        /// current RET path and the language settings.
        /// </summary>
        private DBManager theDBManager;
        /// <summary>
        /// Interface language, read once in the constructor. It chooses the French logo and the
        /// update link text, and is passed to the loader.
        /// </summary>
        private string sLanguage;
        /// <summary>
        /// Path given to the constructor and forwarded unchanged to
        /// DataExtractor.loadProjectIntoExcel.
        /// </summary>
        private string sFilePath;

        /// <summary>
        /// One sorter instance is assigned to all three lists. Its SortColumn and Order therefore
        /// describe whichever list was sorted or restored last.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;

        //Indicator if the Excel worksheet was opened by RETScreen
        private bool isExcelOpened;

        //Member variable for sorted collumns of list view
        private int CaseStudySortedIndex;
        /// <summary>
        /// 1 when the case study list was last sorted ascending, -1 otherwise, and 0 before any
        /// sort or restore. The RET and template pairs below use the same convention. The getters
        /// at the end expose these values.
        /// </summary>
        private int CaseStudySortedType;

        private int RETSortedIndex;
        private int RETSortedType;

        private int TemplateSortedIndex;
        private int TemplateSortedType;

        /// <summary>
        /// True only while btnNew_Click runs. It makes sendInformationToRETScreen replace the
        /// selected row's ids with the defaults.
        /// </summary>
        private bool isNew;

        // The controler that handle this interface.
        private IRetscreen theControler;
        /// <summary>
        /// Set by WndProc when the close message arrives, so OnClosing really closes instead of
        /// hiding.
        /// </summary>
        private bool forceClose;
        // Used to know if a RETScreen window was already opened
        private uint theCloseRetscreenMsgId;

        //Delegate for updating form
        public delegate void SetUpdateLinkVisibleHandler(bool isVisible);
        /// <summary>
        /// Bound to SetUpdateLinkVisible at the end of the constructor, so invoking it toggles the
        /// update link.
        /// </summary>
        public SetUpdateLinkVisibleHandler updateLinkVisible;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Win32 call that returns a message id for a string. The same string yields the same id in
        /// every process of the session, so another program can post the close message to this
        /// form.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern uint RegisterWindowMessage(string lpString); 
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not on the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectForm));
            this.imlButtonIcon = new System.Windows.Forms.ImageList(this.components);
            this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.mnsShowGridColumn = new System.Windows.Forms.MenuStrip();
            this.ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tcProject = new System.Windows.Forms.TabControl();
            this.tabNew = new System.Windows.Forms.TabPage();
            this.btnNew = new System.Windows.Forms.Button();
            this.lsvTemplate = new PrintableListView.PrintableListView();
            this.cmsHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabCaseStudy = new System.Windows.Forms.TabPage();
            this.lsvProject = new PrintableListView.PrintableListView();
            this.tabRET = new System.Windows.Forms.TabPage();
            this.btnDelConfirm = new System.Windows.Forms.Button();
            this.btnPath = new System.Windows.Forms.Button();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.lsvProjectsRET = new PrintableListView.PrintableListView();
            this.btnDelete = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pbHeader = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbPartnersLogo = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.theUpdateAvailableLink = new System.Windows.Forms.LinkLabel();
            this.tcProject.SuspendLayout();
            this.tabNew.SuspendLayout();
            this.tabCaseStudy.SuspendLayout();
            this.tabRET.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPartnersLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // imlButtonIcon
            // 
            this.imlButtonIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlButtonIcon.ImageStream")));
            this.imlButtonIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imlButtonIcon.Images.SetKeyName(0, "");
            this.imlButtonIcon.Images.SetKeyName(1, "");
            this.imlButtonIcon.Images.SetKeyName(2, "");
            this.imlButtonIcon.Images.SetKeyName(3, "");
            this.imlButtonIcon.Images.SetKeyName(4, "");
            this.imlButtonIcon.Images.SetKeyName(5, "");
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.FileName = "*.RET";
            // 
            // mnsShowGridColumn
            // 
            this.mnsShowGridColumn.Enabled = false;
            this.mnsShowGridColumn.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.mnsShowGridColumn.Location = new System.Drawing.Point(0, 0);
            this.mnsShowGridColumn.Name = "mnsShowGridColumn";
            this.mnsShowGridColumn.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnsShowGridColumn.Size = new System.Drawing.Size(677, 24);
            this.mnsShowGridColumn.TabIndex = 10;
            this.mnsShowGridColumn.Text = "menuStrip1";
            this.mnsShowGridColumn.Visible = false;
            // 
            // ViewToolStripMenuItem
            // 
            this.ViewToolStripMenuItem.Name = "ViewToolStripMenuItem";
            this.ViewToolStripMenuItem.Size = new System.Drawing.Size(12, 20);
            // 
            // tcProject
            // 
            this.tcProject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcProject.Controls.Add(this.tabNew);
            this.tcProject.Controls.Add(this.tabCaseStudy);
            this.tcProject.Controls.Add(this.tabRET);
            this.tcProject.HotTrack = true;
            this.tcProject.Location = new System.Drawing.Point(2, 83);
            this.tcProject.Name = "tcProject";
            this.tcProject.SelectedIndex = 0;
            this.tcProject.Size = new System.Drawing.Size(814, 312);
            this.tcProject.TabIndex = 14;
            this.tcProject.SelectedIndexChanged += new System.EventHandler(this.tcProject_SelectedIndexChanged);
            // 
            // tabNew
            // 
            this.tabNew.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(241)))));
            this.tabNew.Controls.Add(this.btnNew);
            this.tabNew.Controls.Add(this.lsvTemplate);
            this.tabNew.Location = new System.Drawing.Point(4, 22);
            this.tabNew.Name = "tabNew";
            this.tabNew.Padding = new System.Windows.Forms.Padding(3);
            this.tabNew.Size = new System.Drawing.Size(806, 286);
            this.tabNew.TabIndex = 2;
            this.tabNew.Text = "tabNew";
            this.tabNew.UseVisualStyleBackColor = true;
            // 
            // btnNew
            // 
            this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNew.BackColor = System.Drawing.SystemColors.Control;
            this.btnNew.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNew.Image = global::ProjectForm.Properties.Resources.NewDocumentHS;
            this.btnNew.Location = new System.Drawing.Point(766, 6);
            this.btnNew.Name = "btnNew";
            this.btnNew.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.btnNew.Size = new System.Drawing.Size(35, 24);
            this.btnNew.TabIndex = 10;
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // lsvTemplate
            // 
            this.lsvTemplate.AllowColumnReorder = true;
            this.lsvTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvTemplate.ContextMenuStrip = this.cmsHeader;
            this.lsvTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lsvTemplate.FitToPage = true;
            this.lsvTemplate.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsvTemplate.FullRowSelect = true;
            this.lsvTemplate.Location = new System.Drawing.Point(6, 6);
            this.lsvTemplate.MultiSelect = false;
            this.lsvTemplate.Name = "lsvTemplate";
            this.lsvTemplate.Size = new System.Drawing.Size(755, 277);
            this.lsvTemplate.TabIndex = 0;
            this.lsvTemplate.Title = "";
            this.lsvTemplate.UseCompatibleStateImageBehavior = false;
            this.lsvTemplate.View = System.Windows.Forms.View.Details;
            this.lsvTemplate.DoubleClick += new System.EventHandler(this.btnOk_Click);
            this.lsvTemplate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lsv_KeyUp);
            // 
            // cmsHeader
            // 
            this.cmsHeader.Name = "cmsHeader";
            this.cmsHeader.Size = new System.Drawing.Size(61, 4);
            this.cmsHeader.Opening += new System.ComponentModel.CancelEventHandler(this.cmsHeader_Opening);
            this.cmsHeader.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsHeader_ItemClicked);
            // 
            // tabCaseStudy
            // 
            this.tabCaseStudy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(241)))));
            this.tabCaseStudy.Controls.Add(this.lsvProject);
            this.tabCaseStudy.Location = new System.Drawing.Point(4, 22);
            this.tabCaseStudy.Name = "tabCaseStudy";
            this.tabCaseStudy.Padding = new System.Windows.Forms.Padding(3);
            this.tabCaseStudy.Size = new System.Drawing.Size(806, 286);
            this.tabCaseStudy.TabIndex = 0;
            this.tabCaseStudy.Text = "tabCaseStudy";
            this.tabCaseStudy.UseVisualStyleBackColor = true;
            // 
            // lsvProject
            // 
            this.lsvProject.AllowColumnReorder = true;
            this.lsvProject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvProject.ContextMenuStrip = this.cmsHeader;
            this.lsvProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lsvProject.FitToPage = true;
            this.lsvProject.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsvProject.FullRowSelect = true;
            this.lsvProject.Location = new System.Drawing.Point(6, 6);
            this.lsvProject.MultiSelect = false;
            this.lsvProject.Name = "lsvProject";
            this.lsvProject.Size = new System.Drawing.Size(790, 268);
            this.lsvProject.TabIndex = 3;
            this.lsvProject.Title = "";
            this.lsvProject.UseCompatibleStateImageBehavior = false;
            this.lsvProject.View = System.Windows.Forms.View.Details;
            this.lsvProject.DoubleClick += new System.EventHandler(this.btnOk_Click);
            this.lsvProject.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lsv_KeyUp);
            // 
            // tabRET
            // 
            this.tabRET.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(241)))));
            this.tabRET.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabRET.Controls.Add(this.btnDelConfirm);
            this.tabRET.Controls.Add(this.btnPath);
            this.tabRET.Controls.Add(this.tbPath);
            this.tabRET.Controls.Add(this.lsvProjectsRET);
            this.tabRET.Controls.Add(this.btnDelete);
            this.tabRET.Location = new System.Drawing.Point(4, 22);
            this.tabRET.Name = "tabRET";
            this.tabRET.Padding = new System.Windows.Forms.Padding(3);
            this.tabRET.Size = new System.Drawing.Size(806, 286);
            this.tabRET.TabIndex = 1;
            this.tabRET.Text = "tabRET";
            this.tabRET.UseVisualStyleBackColor = true;
            // 
            // btnDelConfirm
            // 
            this.btnDelConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelConfirm.Image = global::ProjectForm.Properties.Resources.OK;
            this.btnDelConfirm.Location = new System.Drawing.Point(761, 64);
            this.btnDelConfirm.Name = "btnDelConfirm";
            this.btnDelConfirm.Size = new System.Drawing.Size(35, 24);
            this.btnDelConfirm.TabIndex = 16;
            this.btnDelConfirm.UseVisualStyleBackColor = true;
            this.btnDelConfirm.Click += new System.EventHandler(this.btnDelConfirm_Click);
            // 
            // btnPath
            // 
            this.btnPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPath.BackColor = System.Drawing.SystemColors.Control;
            this.btnPath.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPath.Image = global::ProjectForm.Properties.Resources.openHS;
            this.btnPath.Location = new System.Drawing.Point(761, 4);
            this.btnPath.Name = "btnPath";
            this.btnPath.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.btnPath.Size = new System.Drawing.Size(35, 24);
            this.btnPath.TabIndex = 9;
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // tbPath
            // 
            this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPath.Enabled = false;
            this.tbPath.Location = new System.Drawing.Point(6, 6);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(749, 20);
            this.tbPath.TabIndex = 10;
            // 
            // lsvProjectsRET
            // 
            this.lsvProjectsRET.AllowColumnReorder = true;
            this.lsvProjectsRET.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvProjectsRET.ContextMenuStrip = this.cmsHeader;
            this.lsvProjectsRET.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lsvProjectsRET.FitToPage = true;
            this.lsvProjectsRET.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lsvProjectsRET.FullRowSelect = true;
            this.lsvProjectsRET.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsvProjectsRET.Location = new System.Drawing.Point(6, 29);
            this.lsvProjectsRET.MultiSelect = false;
            this.lsvProjectsRET.Name = "lsvProjectsRET";
            this.lsvProjectsRET.Size = new System.Drawing.Size(749, 242);
            this.lsvProjectsRET.TabIndex = 15;
            this.lsvProjectsRET.Title = "";
            this.lsvProjectsRET.UseCompatibleStateImageBehavior = false;
            this.lsvProjectsRET.View = System.Windows.Forms.View.Details;
            this.lsvProjectsRET.DoubleClick += new System.EventHandler(this.btnOk_Click);
            this.lsvProjectsRET.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lsv_KeyUp);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelete.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Image = global::ProjectForm.Properties.Resources.DeleteHS;
            this.btnDelete.Location = new System.Drawing.Point(761, 34);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(35, 24);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(107)))), ((int)(((byte)(185)))));
            this.pictureBox2.Image = global::ProjectForm.Properties.Resources.Header_771x138_left;
            this.pictureBox2.Location = new System.Drawing.Point(-3, -1);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(403, 81);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 21;
            this.pictureBox2.TabStop = false;
            // 
            // pbHeader
            // 
            this.pbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(164)))), ((int)(((byte)(130)))));
            this.pbHeader.Image = global::ProjectForm.Properties.Resources.Header_335x138_right;
            this.pbHeader.Location = new System.Drawing.Point(611, -1);
            this.pbHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pbHeader.Name = "pbHeader";
            this.pbHeader.Size = new System.Drawing.Size(205, 81);
            this.pbHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHeader.TabIndex = 15;
            this.pbHeader.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(164)))), ((int)(((byte)(130)))));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(2, -1);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(814, 81);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // pbPartnersLogo
            // 
            this.pbPartnersLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbPartnersLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbPartnersLogo.Image")));
            this.pbPartnersLogo.Location = new System.Drawing.Point(2, 399);
            this.pbPartnersLogo.Name = "pbPartnersLogo";
            this.pbPartnersLogo.Size = new System.Drawing.Size(219, 40);
            this.pbPartnersLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPartnersLogo.TabIndex = 16;
            this.pbPartnersLogo.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
            this.btnHelp.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Image = global::ProjectForm.Properties.Resources.Help;
            this.btnHelp.Location = new System.Drawing.Point(773, 403);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(37, 32);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Image = global::ProjectForm.Properties.Resources.OK;
            this.btnOk.Location = new System.Drawing.Point(644, 403);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(37, 32);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = global::ProjectForm.Properties.Resources.NoAction;
            this.btnCancel.Location = new System.Drawing.Point(687, 403);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(37, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.BackColor = System.Drawing.SystemColors.Control;
            this.btnPrint.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Image = global::ProjectForm.Properties.Resources.PrintHS;
            this.btnPrint.Location = new System.Drawing.Point(730, 403);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(37, 32);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // theUpdateAvailableLink
            // 
            this.theUpdateAvailableLink.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.theUpdateAvailableLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.theUpdateAvailableLink.Location = new System.Drawing.Point(292, 413);
            this.theUpdateAvailableLink.Name = "theUpdateAvailableLink";
            this.theUpdateAvailableLink.Size = new System.Drawing.Size(282, 13);
            this.theUpdateAvailableLink.TabIndex = 22;
            this.theUpdateAvailableLink.TabStop = true;
            this.theUpdateAvailableLink.Text = "Mise à jour disponible. Cliquez ici pour mettre à jour.";
            this.theUpdateAvailableLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.theUpdateAvailableLink.Visible = false;
            // 
            // ProjectForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(814, 445);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.theUpdateAvailableLink);
            this.Controls.Add(this.pbHeader);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pbPartnersLogo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.mnsShowGridColumn);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.tcProject);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnsShowGridColumn;
            this.MinimumSize = new System.Drawing.Size(680, 400);
            this.Name = "ProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RETScreen";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ProjForm1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ProjForm1_DragEnter);
            this.tcProject.ResumeLayout(false);
            this.tabNew.ResumeLayout(false);
            this.tabCaseStudy.ResumeLayout(false);
            this.tabRET.ResumeLayout(false);
            this.tabRET.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPartnersLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // this is the list of projects to be deleted
        private System.Collections.ArrayList alProjectToDelete = new System.Collections.ArrayList();
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aDBManager"></param>
        /// <param name="blnOpenedFromExcel"></param>
        /// <param name="sFilePath"></param>
        /// <param name="RETTab"></param>
        /// <param name="aControler"></param>
        public ProjectForm(DBManager aDBManager, bool blnOpenedFromExcel, string sFilePath, bool RETTab, IRetscreen aControler)
        {
            // Busy cursor while the form is built. fillListView resets it to Default when it
            // finishes.
            this.Cursor = Cursors.AppStarting;
            // Shared DataManager instance. clearRETProject uses it to delete RET rows.
            this.dtmData = DataManager.getInstance();
            this.theDBManager = aDBManager;
            this.sLanguage = aDBManager.getLanguage();
            this.isExcelOpened = blnOpenedFromExcel;
            this.sFilePath = sFilePath;
            this.theControler = aControler;
            // The fields above are set before the designer code runs; InitializeComponent reads
            // none of them.
            InitializeComponent();
            // Stored so WndProc can compare each incoming message id against it.
            theCloseRetscreenMsgId = RegisterWindowMessage(RETSCREEN_CLOSE_MSG);
            // The RET list shows no column headers until fillListView loads a RET file and makes
            // them Clickable.
            lsvProjectsRET.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;

            // Without visual styles, the designer's pale blue tab background is replaced with the
            // system control color.
            if (!Application.RenderWithVisualStyles)
            {
                this.tabCaseStudy.BackColor = System.Drawing.SystemColors.Control;
                this.tabRET.BackColor = System.Drawing.SystemColors.Control;
                this.tabNew.BackColor = System.Drawing.SystemColors.Control;
            }

            // entering logo image
            if (aDBManager.getLanguage().ToLower().Equals("french"))
            {
                // A French interface gets the French partner logo; other languages keep the
                // designer image.
                this.pbPartnersLogo.Image = global::ProjectForm.Properties.Resources.logof;
            }

            //entering menu custom
            this.setMenu();
            // setMenu, just above, runs while the first tab (template) is still selected, so it
            // reads the RS1 data set's MapData.
            this.setText();
            this.setToolTips();
            // resetting delete_confirm button
            this.btnDelConfirm.Enabled = false;
            //entering column headers
            this.setHeaders();

            // The header row is kept hidden after the columns are rebuilt. Only loading a RET file
            // makes it clickable.
            lsvProjectsRET.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;

            // Must run after setHeaders, because hidden indexes are looked up by column key. Must
            // run before fillListView, whose auto-resize raises lsv_ColumnWidthChanged, which then
            // shrinks the hidden columns to zero width.
            SetInitialHiddenColumns();

            //entering list loads data from database
            fillListView("tabNew");
            // The template and case study lists always load. The RET list loads only when the
            // stored RET path names an existing file.
            fillListView("tabCaseStudy");

            if (File.Exists(aDBManager.getTheRETPath()) && !aDBManager.getTheRETPath().Equals(""))
            {
                fillListView("tabRET");
                this.tbPath.Text = aDBManager.getTheRETPath();
            }

            // Picks the starting tab after filling. Selecting the RET tab raises
            // tcProject_SelectedIndexChanged, which prompts for a file if no path is known.
            SelectTab_Opening(RETTab);

            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            // The same sorter object goes to all three lists. header_Click and RestoreColumnData
            // both rely on this sharing.
            lsvProject.ListViewItemSorter = lvwColumnSorter;
            lsvProjectsRET.ListViewItemSorter = lvwColumnSorter;
            lsvTemplate.ListViewItemSorter = lvwColumnSorter;
            
            // Subscribed after the first fill, so activation reloads the RET list only when its
            // file changes on disk.
            this.Activated += new System.EventHandler(this.ProjectForm_Activated);

            // Needs lvwColumnSorter assigned first, because saved sort settings are written
            // through it.
            RestoreColumnData();
            this.updateLinkVisible += new SetUpdateLinkVisibleHandler(SetUpdateLinkVisible);
        }

        /// <summary>
        /// Hook to specific message receive from windows.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Normal message handling runs first; only then is the message checked against the
            // registered close id.
            base.WndProc(ref m);
            if (m.Msg == theCloseRetscreenMsgId)
            {
                // forceClose makes OnClosing skip its hide-only path, so this Close really ends
                // the form.
                forceClose = true;
                Close();
            }
        }

        /// <summary>
        /// Function used to set the visibility of update available notification.
        /// </summary>
        public void SetUpdateLinkVisible(bool isVisible)
        {
            // Only changes the link's visibility; no other state is touched.
            theUpdateAvailableLink.Visible = isVisible;
        }

        /// <summary>
        /// Property to get if the update available link is visible.
        /// </summary>
        public bool IsUpdateAvailableLinkVisible
        {
            get
            {
                return theUpdateAvailableLink.Visible;
            }
        }

        /// <summary>
        /// Handles window get activated.
        /// </summary>
        private void ProjectForm_Activated(object sender, System.EventArgs e)
        {
            // refresh the list view in case somebody else changed the database
            if (File.Exists(theDBManager.getTheRETPath())
                && File.GetLastWriteTime(theDBManager.getTheRETPath()) != DBManager.getInstance().getRETWriteTime())
            {
                // Runs only when the RET file's last write time differs from the one DBManager
                // recorded. Setting the same path again reloads the data set from disk, and a true
                // result means the reload worked, so the list is refilled.
                try
                {
                    bool retVal = theDBManager.setTheRETPath(theDBManager.getTheRETPath());

                    if (retVal)
                    {
                        fillListView("tabRET");
                    }
                }
                catch (NotSupportedException ex)
                {
                    // An incompatible file is reported, but the list keeps its previous rows.
                    MessageBox.Show(ex.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Handles window closing.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The controller decides whether the whole application is shutting down.
            bool closeRetscreen = theControler.mustClose();
            if (closeRetscreen || forceClose)
            {
                // Real close: the controller cleans up, and base.OnClosing is not called on this
                // path.
                theControler.closing();                
            }
            else
            {
                // Otherwise the close is cancelled and the form is only hidden. It keeps its
                // lists, selection and deletion marks for the next time it is shown.
                e.Cancel = true;
                this.Hide();
                base.OnClosing(e);
            }
        }

        /// <summary>
        /// Adds ROW_ID, PROJECT_ID and HELP_ID to Hidden Columns list.
        /// </summary>
        private void SetInitialHiddenColumns()
        {
            //ROW_ID
            lsvProject.hiddencolumns.Add(0);
            //PROJECT_ID
            lsvProject.hiddencolumns.Add(1);
            //HELP_ID
            lsvProject.hiddencolumns.Add(2);
            //PREPARED_FOR
            lsvProject.hiddencolumns.Add(lsvProject.Columns.IndexOfKey("PreparedFor"));
            //PREPARED_BY
            lsvProject.hiddencolumns.Add(lsvProject.Columns.IndexOfKey("PreparedBy"));
            //DATEMOD
            lsvProject.hiddencolumns.Add(lsvProject.Columns.IndexOfKey("dateMod"));
            //LANGUAGE3TRANSLATE
            lsvProject.hiddencolumns.Add(lsvProject.Columns.IndexOfKey("language3Translate"));

            //ROW_ID
            lsvTemplate.hiddencolumns.Add(0);
            //PROJECT_ID
            lsvTemplate.hiddencolumns.Add(1);
            //HELP_ID
            lsvTemplate.hiddencolumns.Add(2);
            //PREPARED_FOR
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("PreparedFor"));
            //PREPARED_BY
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("PreparedBy"));
            //DATEMOD
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("dateMod"));
            //LANGUAGE3TRANSLATE
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("language3Translate"));
            //CLIMATE DATA
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("climateDataLocation"));
            //PROJECT LOCATION
            lsvTemplate.hiddencolumns.Add(lsvTemplate.Columns.IndexOfKey("projectLocation"));

            //ROW_ID
            lsvProjectsRET.hiddencolumns.Add(0);
            //PROJECT_ID
            lsvProjectsRET.hiddencolumns.Add(1);
            //HELP_ID
            lsvProjectsRET.hiddencolumns.Add(2);
        }

        /// <summary>
        /// binding UI text label with language information
        /// </summary>
        private void setText()
        {
            // Tab titles come from the language table by fixed ids. Tabs are found by their
            // designer names.
            tcProject.TabPages["tabCaseStudy"].Text = LanguageTool.translateWordWithId("caseStudies");
            tcProject.TabPages["tabRET"].Text = LanguageTool.translateWordWithId("userDef");
            tcProject.TabPages["tabNew"].Text = LanguageTool.translateWordWithId("template");

            // bottons
            this.btnHelp.Text = "";
            // Buttons show only their icons; setToolTips supplies their labels as tooltips.
            this.btnCancel.Text = "";
            this.btnDelete.Text = "";
            this.btnOk.Text = "";
            this.btnPath.Text = "";
            this.btnPrint.Text = "";

            //form
            this.Text = LanguageTool.translateWordWithId("ToolbarName");

            // The update link text is picked here in code, French or English, rather than from the
            // language table.
            if (sLanguage.ToLower().Equals("french"))
            {
                this.theUpdateAvailableLink.Text = "Mise à jour disponible. Cliquez ici pour mettre à jour.";
            }
            else
            {
                this.theUpdateAvailableLink.Text = "Update is available. Click here to update.";
            }
        }

        /// <summary>
        /// binding UI text label with language information
        /// </summary>        
        private void setToolTips()
        {
            // Each button gets its own ToolTip. None is stored in a field; each stays attached to
            // its control after this method returns.
            ToolTip helpToolTip = new ToolTip();
            ToolTip printToolTip = new ToolTip();
            ToolTip cancelToolTip = new ToolTip();
            ToolTip removeToolTip = new ToolTip();
            ToolTip okToolTip = new ToolTip();
            ToolTip linkToolTip = new ToolTip();
            ToolTip applyToolTip = new ToolTip();
            ToolTip newToolTip = new ToolTip();

            applyToolTip.SetToolTip(btnDelConfirm, LanguageTool.translateWordWithId("Apply"));
            helpToolTip.SetToolTip(btnHelp, LanguageTool.translateWordWithId("help"));
            printToolTip.SetToolTip(btnPrint, LanguageTool.translateWordWithId("print"));
            cancelToolTip.SetToolTip(btnCancel, LanguageTool.translateWordWithId("cancel"));
            removeToolTip.SetToolTip(btnDelete, LanguageTool.translateWordWithId("delete"));
            okToolTip.SetToolTip(btnOk, LanguageTool.translateWordWithId("ok"));
            linkToolTip.SetToolTip(btnPath, LanguageTool.translateWordWithId("browse"));
            newToolTip.SetToolTip(btnNew, LanguageTool.translateWordWithId("New"));
        }

        /// <summary>
        /// changing menu zoom and case student headers & lis view with language info
        /// </summary>
        private void setMenu()
        {
            // Builds the View drop-down from the MapData table of the data set that fits the
            // selected tab.
            DataSet ds = null;
            DataTable dtMapData = null;

            ToolStripMenuItem topItem = null;
            ToolStripSeparator sep = null;

            // The RET tab uses the RET data set; every other tab uses the RS1 data set.
            if (!tcProject.SelectedTab.Name.Equals("tabRET"))
            {
                ds = theDBManager.getRS1DataSet();
            }
            else
            {
                ds = theDBManager.getRETDataSet();
            }


            ViewToolStripMenuItem.Text = LanguageTool.translateWordWithId("View");

            // One item per MapData row. Its name is the row's "name" value and its text is that
            // value's translation. Every item starts checked, and clicking any of them rebuilds
            // all headers through Column_Click.
            dtMapData = ds.Tables[DataManager.STR_SHOWN_MAP_DATA];
            for (int i = 0; i < dtMapData.Rows.Count; i++)
            {
                topItem = new ToolStripMenuItem();
                topItem.Name = dtMapData.Rows[i]["name"].ToString();
                topItem.Text = LanguageTool.translateWordWithId(dtMapData.Rows[i]["name"].ToString());
                topItem.Checked = true;
                topItem.CheckOnClick = true;
                topItem.Click += new EventHandler(Column_Click);

                ViewToolStripMenuItem.DropDownItems.Add(topItem);
            }

            // A separator, then the gridline toggle, always close the drop-down.
            sep = new ToolStripSeparator();
            ViewToolStripMenuItem.DropDownItems.Add(sep);

            topItem = new ToolStripMenuItem();
            topItem.Name = "GridView";
            topItem.Text = LanguageTool.translateWordWithId("gridline");
            topItem.Checked = true;
            topItem.CheckOnClick = true;
            topItem.Click += new EventHandler(grid_Click);

            ViewToolStripMenuItem.DropDownItems.Add(topItem);
            
        }

        /// <summary>
        /// changing menu zoom and case student headers & lis view with language info
        /// </summary>
        private void setHeaders()
        {
            //RET project tab column headers
            lsvTemplate.View = System.Windows.Forms.View.Details;
            // ListView.Clear removes columns as well as items, so the lists must be refilled after
            // this method.
            lsvTemplate.Clear();

            //Case studies column headers
            lsvProject.View = System.Windows.Forms.View.Details;
            lsvProject.Clear();

            //Projects column headers
            lsvProjectsRET.View = System.Windows.Forms.View.Details;
            lsvProjectsRET.Clear();

            // Columns always come from the RS1 ProjectData table, even for the RET list. All three
            // lists therefore share the same keys and order. Code elsewhere relies on this when it
            // uses fixed indexes 0 to 2, or lsvProject's indexes for RET rows.
            DataSet ds = theDBManager.getRS1DataSet();

            // for each column in PROJECT_DATA, get the column header from the language table using the column name as ID            
            foreach (DataColumn col in ds.Tables[DataManager.STR_SHOWN_PROJECT_DATA].Columns)
            {
                //RET tab column headers
                lsvTemplate.Columns.Add(col.ColumnName, LanguageTool.translateWordWithId(col.ColumnName).ToString());

                //Case studies column headers
                lsvProject.Columns.Add(col.ColumnName, LanguageTool.translateWordWithId(col.ColumnName).ToString());

                //Projects column headers
                lsvProjectsRET.Columns.Add(col.ColumnName, LanguageTool.translateWordWithId(col.ColumnName).ToString());
            }


            // Widths first fit the header text; fillListView later widens them to their content.
            lsvTemplate.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            // Sorting and width guards are attached here, after the columns exist.
            this.lsvTemplate.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.header_Click);
            //RET tab column width changing & changed
            this.lsvTemplate.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lsv_ColumnWidthChanging);
            this.lsvTemplate.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.lsv_ColumnWidthChanged);

            //Case studies column headers
            lsvProject.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            this.lsvProject.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.header_Click);
            //Case studie tab column width changing & changed
            this.lsvProject.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lsv_ColumnWidthChanging);
            this.lsvProject.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.lsv_ColumnWidthChanged);

            //Projects tab column headers
            lsvProjectsRET.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            this.lsvProjectsRET.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.header_Click);
            this.lsvProjectsRET.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lsv_ColumnWidthChanging);
            this.lsvProjectsRET.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.lsv_ColumnWidthChanged);
        }

        /// <summary>
        /// This function prevents visibility of hidden columns changing when column width is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lsv_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            try
            {
                // The cast fails for any sender that is not a PrintableListView; the empty catch
                // ignores that case.
                PrintableListView.PrintableListView lsv = (PrintableListView.PrintableListView)sender;

                //Prevent visible changing when columns are hidden
                if (lsv.hiddencolumns.Contains(e.ColumnIndex))
                {
                    // Cancelling stops the user from dragging a hidden column's border open.
                    e.Cancel = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function keeps width of hidden columns to 0.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lsv_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                // A hidden column that ends up wider than zero after any resize is set back to 0.
                // That raises this event again, but the width is then no longer above 0, so the
                // handler stops.
                PrintableListView.PrintableListView lsv = (PrintableListView.PrintableListView)sender;

                //Keep columns width to 0
                if (lsv.Columns[e.ColumnIndex].Width > 0
                    && lsv.hiddencolumns.Contains(e.ColumnIndex))
                    lsv.Columns[e.ColumnIndex].Width = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// filling lists with data from database
        /// </summary>
        private void fillListView(string sTabName)
        {
            // Refills one list from its data table, chosen by tab name. Any name other than
            // "tabNew" or "tabRET" selects the case study list.
            this.Cursor = Cursors.WaitCursor;
            DataTable dtData = null;
            PrintableListView.PrintableListView lsvTemp = null;
            ListViewItem listItem = null;

            // Set the DataTable and the ListView based on the selected tab.
            if (sTabName.Equals("tabNew"))
            {
                // Templates come from the RS1 data set's TemplateData table.
                dtData = theDBManager.getRS1DataSet().Tables[DataManager.STR_SHOWN_TEMPLATE_DATA];
                lsvTemp = this.lsvTemplate;
            }
            else if (sTabName.Equals("tabRET"))
            {
                // Loading RET data is the only place where the RET header row becomes visible and
                // clickable.
                dtData = theDBManager.getRETDataSet().Tables[DataManager.STR_SHOWN_PROJECT_DATA];
                lsvTemp = this.lsvProjectsRET;
                lsvProjectsRET.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            }
            else // "tabCaseStudy"
            {
                // Case studies come from the RS1 data set's ProjectData table.
                dtData = theDBManager.getRS1DataSet().Tables[DataManager.STR_SHOWN_PROJECT_DATA];
                lsvTemp = this.lsvProject;
            }

            // Clear the items before filling the ListView.
            lsvTemp.Items.Clear();
            // Redrawing is suspended until EndUpdate below, after items and widths are set.
            lsvTemp.BeginUpdate();
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                // Template and case study rows whose first column is "0" are skipped; the RET list
                // shows every row.
                if (!dtData.Rows[i][0].ToString().Equals("0") || sTabName.Equals("tabRET"))
                {
                    // The first column becomes the item text and the rest become subitems. RET
                    // values first pass through LanguageTool.unformatValue. The language3Translate
                    // column is translated by id; all other columns go through
                    // translateWordWithAnotherWord.
                    listItem = new ListViewItem();
                    for (int j = 0; j < dtData.Columns.Count; j++)
                        if (j == 0)
                            listItem.Text = dtData.Rows[i][j].ToString();
                        else if (!dtData.Columns[j].ColumnName.Equals("language3Translate"))
                            listItem.SubItems.Add(LanguageTool.translateWordWithAnotherWord(lsvTemp == this.lsvProjectsRET ?
                                LanguageTool.unformatValue(dtData.Rows[i][j].ToString(), true).ToString()
                                : dtData.Rows[i][j].ToString()));
                        else
                            listItem.SubItems.Add(LanguageTool.translateWordWithId(lsvTemp == this.lsvProjectsRET ?
                                LanguageTool.unformatValue(dtData.Rows[i][j].ToString(), true).ToString()
                                : dtData.Rows[i][j].ToString()));
                    lsvTemp.Items.Add(listItem);
                }
            }

            // if the column content width is bigger than the header width, then set it at header width
            lsvTemp.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            // A column narrower than its header text length times the font size in points is
            // widened to fit its header. Example: a 10-character header in 8.25-point type gives
            // 82.5, so a column auto-sized to 60 grows, while one at 120 stays. The loop bound is
            // lsvProject's column count, which setHeaders makes equal for all three lists.
            for (int i = 0; i < this.lsvProject.Columns.Count; i++)
            {
                if (lsvTemp.Columns[i].Width < lsvTemp.Columns[i].Text.Length * lsvTemp.Font.SizeInPoints)
                {
                    lsvTemp.Columns[i].AutoResize(System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            
            lsvTemp.EndUpdate();
            // Repaints the form before the cursor goes back to normal.
            this.Refresh();
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// enabling and unabling gridline
        /// </summary>
        private void grid_Click(object sender, EventArgs e)
        {
            // Toggles grid lines on the case study list only.
            lsvProject.GridLines = !lsvProject.GridLines;
        }

        /// <summary>
        /// enabling column name
        /// </summary>
        private void Column_Click(object sender, EventArgs e)
        {
            // Rebuilds every list's columns from scratch, dropping their items.
            setHeaders();
        }


        /// <summary>
        /// printing case study with gridline and headers
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintableListView.PrintableListView lsvTemp;
            // Prints the list on the selected tab. An unknown tab name falls back to the case
            // study list.
            switch (tcProject.SelectedTab.Name)
            {
                case "tabNew":
                    lsvTemp = this.lsvTemplate;
                    break;
                case "tabCaseStudy":
                    lsvTemp = this.lsvProject;
                    break;
                case "tabRET":
                    lsvTemp = this.lsvProjectsRET;
                    break;
                default:
                    lsvTemp = this.lsvProject;
                    break;
            }
            // The preview opens only when PageSetup returns true.
            if (lsvTemp.PageSetup())
            {
                lsvTemp.PrintPreview();
            }
        }

        /// <summary>
        /// Click event for the browse button
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {
            // Browse button: STR_OPEN_DIALOG_DIRECTLY is passed to setTheRETPath. A true result means a file was
            // chosen and loaded.
            try
            {
                // Try to open the file.
                bool retVal = theDBManager.setTheRETPath(DBManager.STR_OPEN_DIALOG_DIRECTLY);

                // If opening went Ok and the user really chose a File,
                if (retVal)
                {
                    //Calling function to load Database
                    fillListView("tabRET");
                    // The path box always shows DBManager's path rather than any text typed or
                    // dropped earlier.
                    this.tbPath.Text = theDBManager.getTheRETPath();

                    //Empty list to Delete...
                    alProjectToDelete.Clear();
                    // Deletion marks refer to the old list's items, so a new file discards them.
                    this.btnDelConfirm.Enabled = false;
                }
            }
            //Trap user file is incompatible with this version of RETScreen
            catch (NotSupportedException ex)
            {
                // For an incompatible file, the RET list, the marks and the path box are cleared,
                // and the user is moved to the case study tab.
                MessageBox.Show(ex.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                //Clear projects list
                lsvProjectsRET.Items.Clear();
                alProjectToDelete.Clear();
                this.btnDelConfirm.Enabled = false;
                //Clear path box
                this.tbPath.Text = "";
                //Goto Case Study tab
                this.tcProject.SelectTab("tabCaseStudy");
                this.lsvProject.Focus();
            }
        }

        /// <summary>
        /// handling cancel click
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Marks are cleared before closing. OnClosing may only hide the form, so without this,
            // old marks would still be there when it is shown again.
            CancelDeleteRET();
            this.Close();
        }

        /// <summary>
        /// Empties the pending-deletion list and restores every RET row to white background and
        /// black text, undoing btnDelete_Click's gray marking.
        /// </summary>
        private void CancelDeleteRET()
        {
            if (alProjectToDelete != null)
            {
                alProjectToDelete.Clear();
                this.btnDelConfirm.Enabled = false;
                for (int i = 0; i < lsvProjectsRET.Items.Count; i++)
                {
                    //Set the back color and the fore color of the listview item or subItem
                    lsvProjectsRET.Items[i].BackColor = System.Drawing.Color.White;
                    lsvProjectsRET.Items[i].ForeColor = System.Drawing.Color.Black;
                }

            }
        }

        /// <summary>
        /// handling sorting by clicking on column names in case study table
        /// </summary>
        private void header_Click(object sender, System.EventArgs e)
        {


            // Determine if clicked column is already the column that is being sorted.
            if (((ColumnClickEventArgs)e).Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    // A second click on the column already sorted flips the direction.
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = ((ColumnClickEventArgs)e).Column;
                // A different column starts ascending. The sorter is shared, so the column
                // compared above may come from another list. Example: sort template column 3,
                // switch to case studies and click column 3: the order flips instead of starting
                // ascending.
                lvwColumnSorter.Order = SortOrder.Ascending;
            }


            // Perform the sort with these new sort options.
            if (tcProject.SelectedTab.Name.Equals("tabCaseStudy"))
            {
                // Sorts, then records the sorter's column and direction for this tab. Example: a
                // second click on column 4 gives Descending, so 4 and -1 are stored.
                this.lsvProject.Sort();

                //Save sorted columns and sorted mode.
                this.CaseStudySortedIndex = lvwColumnSorter.SortColumn;
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    this.CaseStudySortedType = 1;
                else
                    this.CaseStudySortedType = -1;
            }
            else if (tcProject.SelectedTab.Name.Equals("tabRET"))
            {
                // Same recording for the RET list.
                this.lsvProjectsRET.Sort();

                //Save sorted columns and sorted mode.
                this.RETSortedIndex = lvwColumnSorter.SortColumn;
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    this.RETSortedType = 1;
                else
                    this.RETSortedType = -1;
            }
            else
            {
                // Any tab other than the case study and RET tabs sorts and records the template
                // list.
                this.lsvTemplate.Sort();

                //Save sorted columns and sorted mode.
                this.TemplateSortedIndex = lvwColumnSorter.SortColumn;
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    this.TemplateSortedType = 1;
                else
                    this.TemplateSortedType = -1;
            }
        }

        /// <summary>
        /// Handles ok button event.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // OK, double-click in any list, and Enter all take this path.
            sendMessageToRETScreen4(true);
        }

        /// <summary>
        /// initiates HELP manual access
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the help topic for the selected row, or a default topic, then gives focus back
            // to the list on the current tab.
            ListView lsv = null;
            string helpID = "";

            if (tcProject.SelectedTab.Name.Equals("tabNew"))
            {
                lsv = lsvTemplate;
            }
            else if (tcProject.SelectedTab.Name.Equals("tabRET"))
            {
                lsv = lsvProjectsRET;
            }
            else
            {
                lsv = lsvProject;
            }

            // The help id is read from the "helpId" column only when exactly one row is selected
            // and the list is not the RET list; otherwise it stays blank.
            int idHelp = lsv.Columns.IndexOfKey("helpId");
            helpID = idHelp != -1 && lsv.SelectedItems.Count == 1 && lsv != lsvProjectsRET
                ? lsv.SelectedItems[0].SubItems[idHelp].Text : "";

            // Example: helpId "1234" gives "html\hs1234.htm". A blank id falls back to
            // STR_DEFAULT_HELP_ID.
            helpID = "html\\hs" + (!helpID.Equals("") ? helpID : STR_DEFAULT_HELP_ID) + ".htm";

            // The French help file is used only when getManualLanguage returns exactly "French";
            // the comparison is case-sensitive.
            Help.ShowHelp(this, theDBManager.getManualLanguage().Equals("French") ? "RETScreen4F.chm" : "RETScreen4.chm", helpID);
            //Alway return focus to list without changing selection
            lsv.Select();
        }

        /// <summary>
        /// initiates delete process
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {

            // Toggles the mark on the single selected RET row: the first press grays it, the next
            // restores it. Nothing leaves the file until clearRETProject gets a Yes.
            if (this.lsvProjectsRET.SelectedItems.Count == 1)
            {
                // Contains compares ListViewItem references, so marks do not survive a refill of
                // the list.
                if (!alProjectToDelete.Contains(lsvProjectsRET.SelectedItems[0]))
                {
                    alProjectToDelete.Add(lsvProjectsRET.SelectedItems[0]);
                    //Set the back color and the fore color of the listview item or subItem
                    lsvProjectsRET.SelectedItems[0].BackColor = System.Drawing.Color.LightGray;
                    lsvProjectsRET.SelectedItems[0].ForeColor = System.Drawing.Color.WhiteSmoke;
                }
                else
                {
                    alProjectToDelete.Remove(lsvProjectsRET.SelectedItems[0]);
                    //Set the back color and the fore color of the listview item or subItem
                    lsvProjectsRET.SelectedItems[0].BackColor = System.Drawing.Color.White;
                    lsvProjectsRET.SelectedItems[0].ForeColor = System.Drawing.Color.Black;
                }

            }
            // The confirm button follows whether any marks remain.
            if (alProjectToDelete.Count > 0)
                this.btnDelConfirm.Enabled = true;
            else
                this.btnDelConfirm.Enabled = false;


        }

        /// <summary>
        /// Sends message to RETScreen 4 by writing in windows registry.
        /// </summary>
        private void sendMessageToRETScreen4(bool isFromOKButton)
        {
            // Pending deletions run first. If any were confirmed, the form closes without opening
            // a project.
            bool deleteHasOccurred = false;
            deleteHasOccurred = clearRETProject();

            // Controller settings are saved on every call, whatever happens to deletion or
            // opening.
            theControler.saveSettings();

            // if the user did click ok or update, must send message to RE.
            if (!deleteHasOccurred && isFromOKButton)
            {
                // DBManager is told about the OK before opening. If sending fails,
                // youAbortedTheOKClick reverses it.
                theDBManager.youHaveClickedOnOK();

                // Send the path to use for next RETScreen Startup
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserLastSavedRET, theDBManager.getTheRETPath());

                // The form closes only when sendInformationToRETScreen returns true; otherwise it
                // stays open.
                if (sendInformationToRETScreen())
                {
                    this.Close();
                }
                else
                {
                    theDBManager.youAbortedTheOKClick();
                }
            }
            else if (deleteHasOccurred)
            {
                // Else if the project has been deleted, no message needs to be send to this specific project
                // because it was deleted, so close the windows.
                this.Close();
            }
        }

        /// <summary>
        /// Deletes all selected projects if the user confirm.
        /// </summary>
        /// <returns>True if at least one project was deleted.</returns>
        private bool clearRETProject()
        {
            // Returns true only when marks existed and the user answered Yes. An empty list
            // returns false without prompting.
            bool hasDeleted = false;
            string sIDList = "";
            string sProjectstring = "";
            if (alProjectToDelete != null && alProjectToDelete.Count > 0)
            {
                foreach (ListViewItem lvi in alProjectToDelete)
                {
                    // Adds one line per marked row: the translated "delete project:", then the
                    // name and a comma when the name is present, then the modification date.
                    sProjectstring += LanguageTool.translateWordWithId("delete") + " " + LanguageTool.translateWordWithId("project") + ": ";
                    // lsvProject's column indexes work for RET items because setHeaders gives
                    // every list the same columns in the same order.
                    sProjectstring += lsvProject.Columns.IndexOfKey("projectName") != -1 && lvi.SubItems[lsvProject.Columns.IndexOfKey("projectName")].Text != "" ?
                        lvi.SubItems[lsvProject.Columns.IndexOfKey("projectName")].Text + ", " : "";
                    sProjectstring += lvi.SubItems[lsvProject.Columns.IndexOfKey("dateMod")].Text + "\n";
                    // Ids from the first column are joined with commas. Example: rows 5 and 9
                    // produce "5,9".
                    sIDList = sIDList
                        + (sIDList.Equals("") ? "" : ",")
                        + lvi.SubItems[0].Text;
                }

                // The translated continue prompt ends the message shown in the Yes/No dialog.
                sProjectstring += LanguageTool.translateWordWithId("continueMsg");

                //Show dialog to confirm deletion
                if (MessageBox.Show(sProjectstring, LanguageTool.translateWordWithId("ToolbarName"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //reset selected to delete
                    alProjectToDelete.Clear();
                    // On Yes, marks are cleared before the database delete runs. On No, marks and
                    // gray colors stay as they are.
                    this.btnDelConfirm.Enabled = false;
                    // After the delete, FileTool.compressRETfile is called with the decompressed
                    // path and the .RET path, so the file on disk reflects the removal.
                    hasDeleted = true;

                    //Erase the projects in database.
                    dtmData.deleteRETProject(sIDList);

                    // Compress the RET file
                    FileTool.compressRETfile(theDBManager.getDecompRETPath(), theDBManager.getTheRETPath());
                }
            }

            return hasDeleted;
        }


        /// <summary>
        /// send information and activate excel if activating from RETSCREEN
        /// </summary>
        /// <returns></returns>
        private bool sendInformationToRETScreen()
        {
            // Returns true when the form may close. The caller aborts the OK click on false.
            bool retVal = false;
            bool isLocalRET = true;
            bool isForCopy = false;
            int indexProjectId = 0;
            int indexHelpId = 0;
            int indexLanguage = 0;
            string ProjectId = "";
            string HelpId = "";
            string ProjectLanguage = "";
            string params_string = "";

            this.Cursor = Cursors.WaitCursor;

            //Determining which tab is selected
            ListView lsv = null;
            
            // Flags by tab: template means copy and local; RET means neither; case study means
            // local without copy. The flags go to the loader.
            if (tcProject.SelectedTab.Name.Equals("tabNew"))
            {
                isForCopy = true;
                isLocalRET = true;
                lsv = lsvTemplate;
            }
            else if (tcProject.SelectedTab.Name.Equals("tabRET"))
            {
                isForCopy = false;
                isLocalRET = false;
                lsv = lsvProjectsRET;
            }
            else
            {
                isForCopy = false;
                isLocalRET = true;
                lsv = lsvProject;
            }

            //If an element is selected proceed, else skip this section to avoid exceptions.
            if (lsv.SelectedItems.Count == 1)
            {
                // With one selected row, ids are read by column key. A missing column falls back
                // to the default project id, the default help id, or a blank language.
                retVal = true;
                //Determine corresponding indexes
                indexProjectId = lsv.Columns.IndexOfKey("projectId");
                indexHelpId = lsv.Columns.IndexOfKey("helpId");
                indexLanguage = lsv.Columns.IndexOfKey("language3Translate");
                //Getting ids from list
                ProjectId = indexProjectId != -1 ? lsv.SelectedItems[0].SubItems[indexProjectId].Text : STR_DEFAULT_PROJECT_ID;
                HelpId = indexHelpId != -1 ? lsv.SelectedItems[0].SubItems[indexHelpId].Text : STR_DEFAULT_HELP_ID;
                ProjectLanguage = indexLanguage != -1 ? lsv.SelectedItems[0].SubItems[indexLanguage].Text : "";

                // The btnNew_Click path replaces the row's values with the defaults, whichever
                // template row is selected.
                if (isNew)
                {
                    ProjectId = STR_DEFAULT_PROJECT_ID;
                    HelpId = STR_DEFAULT_HELP_ID;
                    ProjectLanguage = "";
                }

                // Building the parameters string for this operation.
                params_string += "OpenProject=" + (!ProjectId.Equals("") ? ProjectId : "n/a") + ";";
                params_string += "OpenHelp=" + (!HelpId.Equals("") ? HelpId : "n/a") + ";";
                params_string += "ProjectLanguage=" + (!ProjectLanguage.Equals("") ? ProjectLanguage : "") + ";";
                params_string += "DecompRETPath=" + (!isLocalRET ? theDBManager.getDecompRETPath() : "n/a") + ";";
                params_string += "RETPath=" + (!isLocalRET ? theDBManager.getTheRETPath() : "n/a") + ";";
                // "cs" is written unless copying from a template, which writes "t".
                params_string += "RS1Path=" + (!isForCopy ? "cs" : "t");

                //Load project using DataExtractor.
                DataExtractor.getInstance().loadProjectIntoExcel(isLocalRET, isForCopy, sFilePath, ProjectId, ProjectLanguage, sLanguage);
            }
            else if (lsvProject.SelectedItems.Count != 1 && tcProject.SelectedTab.Name.Equals("tabCaseStudy")
                || lsvTemplate.SelectedItems.Count != 1 && tcProject.SelectedTab.Name.Equals("tabNew")
                || lsvProjectsRET.SelectedItems.Count != 1 && tcProject.SelectedTab.Name.Equals("tabRET"))
            {
                // With no single selection on one of the three known tabs, the method still
                // returns true, so the caller closes the form without loading anything.
                retVal = true;
            }
            //No project selected => do nothing
            else
            {
                // Reached only when the selected tab has a name other than the three known ones.
                retVal = false;
            }

            this.Cursor = Cursors.Default;

            return retVal;
        }

        /// <summary>
        /// handles key events
        /// </summary>
        private void lsv_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter takes the same open path as the OK button.
            if (e.KeyCode == Keys.Enter)
            {
                sendMessageToRETScreen4(true);
                //Opening of RETScreen and particular template is handled by the controler.
            }

            // Escape goes through OnClosing, so it may only hide the form.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }

            if (e.KeyCode == Keys.F1)
            {
                // F1 shows the help topic for the current row.
                this.btnHelp_Click(sender, e);
            }

            // Customer will be able to delete projects in RET model in RS3
            if (e.KeyCode == Keys.Delete)
            {
                // Delete toggles the deletion mark, as the delete button does.
                this.btnDelete_Click(sender, e);
            }

            // Ctrl+P previews the case study list, whichever list has focus.
            if (e.Control && e.KeyCode == Keys.P)
            {
                if (lsvProject.PageSetup())
                {
                    lsvProject.PrintPreview();
                }
            } //print

            // Ctrl+O browses like btnPath_Click but first switches to the RET tab. By then
            // DBManager has a path, so the tab change handler does not prompt again.
            if (e.Control && e.KeyCode == Keys.O)
            {
                try
                {
                    // Try to open the file.
                    bool retVal = theDBManager.setTheRETPath(DBManager.STR_OPEN_DIALOG_DIRECTLY);
                    
                    // If opening went Ok and the user really chose a File,
                    if (retVal)
                    {
                        //Goto My User-defined projects tab
                        if (!tcProject.SelectedTab.Name.Equals("tabRET"))
                            this.tcProject.SelectTab("tabRET");
   
                        fillListView("tabRET");
                        this.tbPath.Text = theDBManager.getTheRETPath();
                        alProjectToDelete.Clear();
                        this.btnDelConfirm.Enabled = false;
                    }
                }
                //Trap user file is incompatible with this version of RETScreen
                catch (NotSupportedException ex)
                {
                    // Unlike btnPath_Click, an incompatible file here leaves the list and the path
                    // box unchanged.
                    MessageBox.Show(ex.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }//open

            if (e.Control && e.KeyCode == Keys.N)
            {
                // Ctrl+N only switches to the template tab.
                this.tcProject.SelectTab("tabNew");
            } //new

        }

        /// <summary>
        /// Handles action when the selection index changed on tabcontrol.
        /// </summary>
        private void tcProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //If no projects, select Create New Tab
            if (tcProject.SelectedTab.Name.Equals("tabRET") && this.tbPath.Text.Equals("") && theDBManager.getTheRETPath().Equals(""))
            {
                // Entering the RET tab with no path known opens the file prompt at once.
                try
                {
                    // Try to open the file.
                    bool retVal = theDBManager.setTheRETPath(DBManager.STR_OPEN_DIALOG_DIRECTLY);

                    // If opening went Ok and the user really chose a File,
                    if (retVal)
                    {
                        fillListView("tabRET");
                        this.tbPath.Text = theDBManager.getTheRETPath();

                        //Empty list to Delete...
                        alProjectToDelete.Clear();
                        this.btnDelConfirm.Enabled = false;

                        this.lsvProjectsRET.Focus();
                    }
                    else
                    {
                        // If the prompt is cancelled, the user is sent back to the case study tab.
                        this.tcProject.SelectTab("tabCaseStudy");
                        this.lsvProject.Focus();
                    }
                }
                //Trap user file is incompatible with this version of RETScreen
                catch (NotSupportedException ex)
                {
                    MessageBox.Show(ex.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.tcProject.SelectTab("tabCaseStudy");
                    this.lsvProject.Focus();
                }
            }
            else
            {
                // Otherwise the case study list gets focus when its tab is shown, and the template
                // list does in every other case.
                if (tcProject.SelectedTab == tabCaseStudy)
                    lsvProject.Focus();
                else lsvTemplate.Focus();
            }
        }

        /// <summary>
        /// Button for RET DB immediate DELETE following confirmation message
        /// replaces Delete-OK action available previously
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelConfirm_Click(object sender, System.EventArgs e)
        {
            // The path is kept because it is cleared and set again below to force a reload.
            string sPath = theDBManager.getTheRETPath();

            this.Cursor = Cursors.WaitCursor;

            // The result is not checked, so the reload below runs whether the user answered Yes or
            // No.
            clearRETProject();
            // Setting "" and then the original path makes DBManager reopen the file and pick up
            // the deletions.
            theDBManager.setTheRETPath("");

            bool retVal = theDBManager.setTheRETPath(sPath);

            if (retVal)
            {
                //Calling function to load Database
                fillListView("tabRET");
                this.tcProject.SelectTab("tabRET");
                this.tbPath.Text = theDBManager.getTheRETPath();
                //Empty list to Delete...
                alProjectToDelete.Clear();
                this.btnDelConfirm.Enabled = false;
            }
        }

        /// <summary>
        /// Applies saved view settings to each list in turn through the shared sorter.
        /// </summary>
        public void RestoreColumnData()
        {
            // Each Restore writes into the shared sorter, so its column and order are copied into
            // that list's fields before the next Restore overwrites them. Afterwards the sorter
            // holds the template list's state. Any failure, such as missing settings, is swallowed
            // and leaves the defaults.
            try
            {
                //Get settings
                SaveListView.MultiListViewSettings settings = SettingsManager.getInstance().getSettings();

                //Restore lsvProject view
                settings.Restore("lsvProject", lsvProject, lvwColumnSorter);

                //Save sorted columns and sorted mode.
                this.CaseStudySortedIndex = lvwColumnSorter.SortColumn;
                // Ascending maps to 1; any other order, None included, maps to -1.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    this.CaseStudySortedType = 1;
                }
                else
                {
                    this.CaseStudySortedType = -1;
                }

                //Restore lsvProjectsRET view
                settings.Restore("lsvProjectsRET", lsvProjectsRET, lvwColumnSorter);

                //Save sorted columns and sorted mode.
                this.RETSortedIndex = lvwColumnSorter.SortColumn;
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    this.RETSortedType = 1;
                }
                else
                {
                    this.RETSortedType = -1;
                }

                //Restore lsvTemplate view
                settings.Restore("lsvTemplate", lsvTemplate, lvwColumnSorter);

                //Save sorted columns and sorted mode.
                this.TemplateSortedIndex = lvwColumnSorter.SortColumn;
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    this.TemplateSortedType = 1;
                }
                else
                {
                    this.TemplateSortedType = -1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The system open the context menu to hide or show columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsHeader_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Cleaning the popup each time.               
            cmsHeader.Items.Clear();

            #region getting mouse coordinates and retrieving objects

            //get Listview where sorting is done
            PrintableListView.PrintableListView lsv;
            // The menu targets the list on the selected tab, not necessarily the control that was
            // right-clicked.
            switch (tcProject.SelectedTab.Name)
            {
                case "tabRET":
                    lsv = lsvProjectsRET;
                    break;
                case "tabNew":
                    lsv = lsvTemplate;
                    break;
                case "tabCaseStudy":
                    lsv = lsvProject;
                    break;
                default:
                    lsv = lsvTemplate;
                    break;
            }

            //get mouse position
            Point ptLocation = lsv.PointToClient(Control.MousePosition);
            //check mouse position is superior to listview top bound or not (a list with no rows has
            //no top item, and the menu opens)
            if (lsv.TopItem != null && ptLocation.Y > lsv.TopItem.Bounds.Top)
            {
                //cancel context menu when mouse position is superior to listview top bound.
                e.Cancel = true;
                // The menu opens only when the pointer is above the top item's top edge, that is,
                // over the header row. Example: top item at Y=20: a click at Y=10 shows the menu,
                // one at Y=40 cancels it.
                return;
            }

            #endregion

            #region setting context menu

            //Create item for each column name in the header and add them in the context menu.
            foreach (ColumnHeader ch in lsv.Columns)
            {
                // Columns whose header text equals their key are left out, and so are case study
                // and template columns at index 8 or higher. An item is checked when its column's
                // width is not zero.
                if (ch.Text != ch.Name)
                {
                    //Only enable hide or show for the first columns of the case study and template lists.
                    if ((lsv != lsvProject && lsv != lsvTemplate) || ch.Index < 8)
                    {
                        //Creating item in context menu.
                        ToolStripMenuItem iMenu = (ToolStripMenuItem)cmsHeader.Items.Add(ch.Text);

                        //Setting checked property to show column name is visible or hide.
                        if (ch.Width == 0)
                        {
                            iMenu.Checked = false;
                        }
                        else
                        {
                            iMenu.Checked = true;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Handle the left click to hide or show header columns define with the header context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsHeader_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            //get Listview where sorting is done
            PrintableListView.PrintableListView lsv;
            // Uses the same tab-to-list mapping as cmsHeader_Opening, so the clicked item belongs
            // to this list's columns.
            switch (tcProject.SelectedTab.Name)
            {
                case "tabRET":
                    lsv = lsvProjectsRET;
                    break;
                case "tabNew":
                    lsv = lsvTemplate;
                    break;
                case "tabCaseStudy":
                    lsv = lsvProject;
                    break;
                default:
                    lsv = lsvTemplate;
                    break;
            }

            //search the column corresponding to the context menu item
            int iCol = -1;
            foreach (ColumnHeader ch in lsv.Columns)
            {
                // The column is matched by header text; the first column with that text wins.
                if (ch.Text == ((ToolStripMenuItem)e.ClickedItem).Text)
                {
                    iCol = ch.Index;
                    //Quit when item text is got
                    break;
                }
            }

            //Checked item changed
            if (((ToolStripMenuItem)e.ClickedItem).Checked)
            {
                //Decheck item
                ((ToolStripMenuItem)e.ClickedItem).Checked = false;
                //Add index column to hidding list
                lsv.hiddencolumns.Add(iCol);
                //Resize width column to not shown
                lsv.Columns[iCol].Width = 0;
            }
            else
            {
                //Check item
                ((ToolStripMenuItem)e.ClickedItem).Checked = true;
                //Remove index column from hidding list
                lsv.hiddencolumns.Remove(iCol);
                //Resize column header width if header width is inferior to content width
                lsv.Columns[iCol].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                // A column being shown again is first fitted to its content, then widened to its
                // header when narrower than the text length times font size, the same rule
                // fillListView uses.
                if (lsv.Columns[iCol].Width < lsv.Columns[iCol].Text.Length * lsv.Font.SizeInPoints)
                {
                    lsv.Columns[iCol].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }

            //Close context menu
            cmsHeader.Close();
        }

        /// <summary>
        /// Handle the right click to show header context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ch_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //get Listview where sorting is done
            PrintableListView.PrintableListView lsv;
            // Uses the same tab-to-list mapping as the other header handlers.
            switch (tcProject.SelectedTab.Name)
            {
                case "tabRET":
                    lsv = lsvProjectsRET;
                    break;
                case "tabNew":
                    lsv = lsvTemplate;
                    break;
                case "tabCaseStudy":
                    lsv = lsvProject;
                    break;
                default:
                    lsv = lsvTemplate;
                    break;
            }

            // Only a right-button release does anything here.
            if (e.Button == MouseButtons.Right)
            {
                ListViewItem item = lsv.GetItemAt(e.X, e.Y);
                if (item.Equals(""))
                    cmsHeader.Show();
            }
        }

        /// <summary>
        /// Forces new project template
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // isNew is reset after the OK path returns, even though that path may already have
            // closed or hidden the form.
            isNew = true;
            lsvTemplate.SelectedItems.Clear();
            // Expects at least one template row. Selecting it gives sendInformationToRETScreen a
            // row to act on, and isNew then replaces that row's ids.
            lsvTemplate.Items[0].Selected = true;
            btnOk_Click(sender, e);
            isNew = false;
        }

        /// <summary>
        /// Offers a Move effect only when file-drop data is present.
        /// </summary>
        private void ProjForm1_DragEnter(object sender, DragEventArgs e)
        {
            // if files were dragged given their file extensions
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
                e.Effect = DragDropEffects.Move;
        }

        private void ProjForm1_DragDrop(object sender, DragEventArgs e)
        {
            // get the list of all objects in the "clipboard"
            if (e.Data.GetDataPresent("FileNameW", true))
            {
                // Reads the file-drop paths. Each .ret file, matched in any letter case, replaces
                // the loaded file, so with several the last one wins. Any other file sets the
                // effect to None.
                string[] listFiles = (string[])e.Data.GetData(DataFormats.FileDrop, true);
                foreach (string filePath in listFiles)
                {
                    FileInfo finfo = new FileInfo(filePath);

                    // if file is ret extension then its a ret file.
                    if (finfo.Extension.Equals(".ret", StringComparison.OrdinalIgnoreCase))
                    {
                        this.tbPath.Text = finfo.FullName;
                        // As with btnPath_Click, a file that opens refills the list and discards
                        // the old list's deletion marks; one that doesn't is reported as
                        // incompatible and its list, marks and path are cleared.
                        try
                        {
                            if (!theDBManager.setTheRETPath(finfo.FullName))
                                throw new NotSupportedException(LanguageTool.GetWrongRETFormatMsg(theDBManager.getLanguage()));
                            fillListView("tabRET");
                            this.tcProject.SelectTab("tabRET");
                            alProjectToDelete.Clear();
                            this.btnDelConfirm.Enabled = false;
                        }
                        catch (NotSupportedException ex)
                        {
                            MessageBox.Show(ex.Message, "RETScreen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            theDBManager.setTheRETPath("");
                            lsvProjectsRET.Items.Clear();
                            alProjectToDelete.Clear();
                            this.btnDelConfirm.Enabled = false;
                            this.tbPath.Text = "";
                        }
                    }
                    else
                        e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Selects corresponding tab
        /// </summary>
        /// <param name="RETTab"></param>
        private void SelectTab_Opening(bool RETTab)
        {
            // True opens on the RET tab; false opens on the template tab.
            if (RETTab)
            {
                this.tcProject.SelectTab("tabRET");
            }
            else
            {
                this.tcProject.SelectTab("tabNew");
            }
        }

        #region Member's getters
        /// <summary>
        /// Returns the case study list control itself.
        /// </summary>
        public PrintableListView.PrintableListView getLsvProject()
        {
            return this.lsvProject;
        }

        public PrintableListView.PrintableListView getLsvProjectsRET()
        {
            return this.lsvProjectsRET;
        }

        public PrintableListView.PrintableListView getLsvTemplate()
        {
            return this.lsvTemplate;
        }

        /// <summary>
        /// Recorded by header_Click or RestoreColumnData; 0 if neither has run.
        /// </summary>
        public int getCaseStudySortedIndex()
        {
            return this.CaseStudySortedIndex;
        }

        public int getRETSortedIndex()
        {
            return this.RETSortedIndex;
        }

        public int getTemplateSortedIndex()
        {
            return this.TemplateSortedIndex;
        }

        /// <summary>
        /// 1 for ascending, -1 otherwise, 0 before any sort or restore.
        /// </summary>
        public int getCaseStudySortedType()
        {
            return this.CaseStudySortedType;
        }

        public int getRETSortedType()
        {
            return this.RETSortedType;
        }

        public int getTemplateSortedType()
        {
            return this.TemplateSortedType;
        }

        #endregion

        /// <summary>
        /// Member's getter.
        /// </summary>
        public LinkLabel GetUpdateAvailableLink()
        {
            // Returns the link control itself, so callers can change it directly.
            return theUpdateAvailableLink;
        }
        #endregion
    }
}
