namespace CaldeVan
{
    partial class frmBibleBook
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBibleBook));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MainToolBar = new System.Windows.Forms.ToolStrip();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.btnUpdateDictionary = new System.Windows.Forms.ToolStripButton();
            this.btnUpdateThesaurus = new System.Windows.Forms.ToolStripButton();
            this.btnAbout = new System.Windows.Forms.ToolStripButton();
            this.cMnuCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.lblBooks = new System.Windows.Forms.Label();
            this.cmbBooks = new System.Windows.Forms.ComboBox();
            this.lblTranslations = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbChapter = new System.Windows.Forms.ComboBox();
            this.cmbTranslations = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.popupSearch = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupSearchContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.tabTools = new DevExpress.XtraTab.XtraTabControl();
            this.tabThesaurus = new DevExpress.XtraTab.XtraTabPage();
            this.grdThesaurus = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.viewThesaurus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabDictionary = new DevExpress.XtraTab.XtraTabPage();
            this.rtxtDictionary = new DevExpress.XtraRichEdit.RichEditControl();
            this.tabSearchResults = new DevExpress.XtraTab.XtraTabPage();
            this.grdResults = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.viewResults = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.lblFound = new System.Windows.Forms.Label();
            this.btnPreviousChapter = new System.Windows.Forms.Button();
            this.btnNextChapter = new System.Windows.Forms.Button();
            this.pnlTranslations = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grdContents = new System.Windows.Forms.DataGridView();
            this.MainToolBar.SuspendLayout();
            this.cMnuCopy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSearchContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdThesaurus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewThesaurus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewResults)).BeginInit();
            this.pnlTranslations.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdContents)).BeginInit();
            this.SuspendLayout();
            // 
            // MainToolBar
            // 
            this.MainToolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnImport,
            this.btnUpdateDictionary,
            this.btnUpdateThesaurus,
            this.btnAbout});
            this.MainToolBar.Location = new System.Drawing.Point(0, 0);
            this.MainToolBar.Name = "MainToolBar";
            this.MainToolBar.Size = new System.Drawing.Size(1110, 39);
            this.MainToolBar.TabIndex = 10;
            this.MainToolBar.Text = "toolStrip1";
            // 
            // btnImport
            // 
            this.btnImport.Enabled = false;
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(79, 36);
            this.btnImport.Text = "&Import";
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnUpdateDictionary
            // 
            this.btnUpdateDictionary.Enabled = false;
            this.btnUpdateDictionary.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateDictionary.Image")));
            this.btnUpdateDictionary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdateDictionary.Name = "btnUpdateDictionary";
            this.btnUpdateDictionary.Size = new System.Drawing.Size(138, 36);
            this.btnUpdateDictionary.Text = "&Update Dictionary";
            this.btnUpdateDictionary.Visible = false;
            this.btnUpdateDictionary.Click += new System.EventHandler(this.btnUpdateDictionary_Click);
            // 
            // btnUpdateThesaurus
            // 
            this.btnUpdateThesaurus.Enabled = false;
            this.btnUpdateThesaurus.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateThesaurus.Image")));
            this.btnUpdateThesaurus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdateThesaurus.Name = "btnUpdateThesaurus";
            this.btnUpdateThesaurus.Size = new System.Drawing.Size(138, 36);
            this.btnUpdateThesaurus.Text = "&Update Thesaurus";
            this.btnUpdateThesaurus.ToolTipText = "Update Thesaurus Using Web Services";
            this.btnUpdateThesaurus.Visible = false;
            this.btnUpdateThesaurus.Click += new System.EventHandler(this.btnUpdateThesaurus_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(36, 36);
            this.btnAbout.Text = "toolStripButton1";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // cMnuCopy
            // 
            this.cMnuCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy});
            this.cMnuCopy.Name = "cMnuCopy";
            this.cMnuCopy.Size = new System.Drawing.Size(170, 30);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuCopy.Size = new System.Drawing.Size(169, 26);
            this.mnuCopy.Text = "&Copy";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Metropolis";
            // 
            // lblBooks
            // 
            this.lblBooks.AutoSize = true;
            this.lblBooks.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBooks.Location = new System.Drawing.Point(54, 62);
            this.lblBooks.Name = "lblBooks";
            this.lblBooks.Size = new System.Drawing.Size(63, 24);
            this.lblBooks.TabIndex = 3;
            this.lblBooks.Text = "&Book :";
            // 
            // cmbBooks
            // 
            this.cmbBooks.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbBooks.FormattingEnabled = true;
            this.cmbBooks.Location = new System.Drawing.Point(127, 62);
            this.cmbBooks.Name = "cmbBooks";
            this.cmbBooks.Size = new System.Drawing.Size(624, 32);
            this.cmbBooks.TabIndex = 4;
            this.cmbBooks.SelectedIndexChanged += new System.EventHandler(this.cmbBooks_SelectedIndexChanged);
            // 
            // lblTranslations
            // 
            this.lblTranslations.AutoSize = true;
            this.lblTranslations.Location = new System.Drawing.Point(774, 12);
            this.lblTranslations.Name = "lblTranslations";
            this.lblTranslations.Size = new System.Drawing.Size(116, 13);
            this.lblTranslations.TabIndex = 1;
            this.lblTranslations.Text = "&Available Translations :";
            this.lblTranslations.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(35, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 24);
            this.label3.TabIndex = 5;
            this.label3.Text = "&Chapter :";
            // 
            // cmbChapter
            // 
            this.cmbChapter.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbChapter.FormattingEnabled = true;
            this.cmbChapter.Location = new System.Drawing.Point(127, 116);
            this.cmbChapter.Name = "cmbChapter";
            this.cmbChapter.Size = new System.Drawing.Size(624, 32);
            this.cmbChapter.TabIndex = 6;
            this.cmbChapter.SelectedIndexChanged += new System.EventHandler(this.cmbChapter_SelectedIndexChanged);
            // 
            // cmbTranslations
            // 
            this.cmbTranslations.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTranslations.FormattingEnabled = true;
            this.cmbTranslations.Location = new System.Drawing.Point(127, 9);
            this.cmbTranslations.Name = "cmbTranslations";
            this.cmbTranslations.Size = new System.Drawing.Size(303, 32);
            this.cmbTranslations.TabIndex = 2;
            this.cmbTranslations.SelectedIndexChanged += new System.EventHandler(this.cmbTranslations_SelectedIndexChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(-323, 33);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(288, 21);
            this.comboBox1.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(9, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 24);
            this.label4.TabIndex = 9;
            this.label4.Text = "&Translation :";
            // 
            // popupSearch
            // 
            this.popupSearch.EditValue = "Search";
            this.popupSearch.Location = new System.Drawing.Point(543, 9);
            this.popupSearch.Name = "popupSearch";
            this.popupSearch.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.popupSearch.Properties.Appearance.Options.UseFont = true;
            this.popupSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupSearch.Properties.CloseOnLostFocus = false;
            this.popupSearch.Properties.PopupControl = this.popupSearchContainer;
            this.popupSearch.Size = new System.Drawing.Size(100, 30);
            this.popupSearch.TabIndex = 11;
            // 
            // popupSearchContainer
            // 
            this.popupSearchContainer.Location = new System.Drawing.Point(0, 0);
            this.popupSearchContainer.Name = "popupSearchContainer";
            this.popupSearchContainer.Controls.Add(this.splitContainer3);
            this.popupSearchContainer.Size = new System.Drawing.Size(867, 545);
            this.popupSearchContainer.TabIndex = 12;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.txtFind);
            this.splitContainer3.Panel1.Controls.Add(this.btnSearch);
            this.splitContainer3.Panel1.Controls.Add(this.lblFound);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.tabTools);
            this.splitContainer3.Size = new System.Drawing.Size(867, 545);
            this.splitContainer3.SplitterDistance = 80;
            this.splitContainer3.TabIndex = 9;
            // 
            // tabTools
            // 
            this.tabTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTools.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabTools.Location = new System.Drawing.Point(0, 0);
            this.tabTools.LookAndFeel.SkinName = "Office 2010 Black";
            this.tabTools.Name = "tabTools";
            this.tabTools.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabThesaurus,
            this.tabDictionary,
            this.tabSearchResults});
            this.tabTools.Size = new System.Drawing.Size(867, 461);
            this.tabTools.TabIndex = 1;
            // 
            // tabThesaurus
            // 
            this.tabThesaurus.Name = "tabThesaurus";
            this.tabThesaurus.Controls.Add(this.grdThesaurus);
            this.tabThesaurus.Text = "Thesaurus";
            this.tabThesaurus.Size = new System.Drawing.Size(865, 436);
            // 
            // grdThesaurus
            // 
            this.grdThesaurus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdThesaurus.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdThesaurus.Location = new System.Drawing.Point(0, 0);
            this.grdThesaurus.MainView = this.viewThesaurus;
            this.grdThesaurus.Name = "grdThesaurus";
            this.grdThesaurus.Size = new System.Drawing.Size(865, 436);
            this.grdThesaurus.TabIndex = 0;
            this.grdThesaurus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.viewThesaurus});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grdThesaurus;
            this.gridView1.Name = "gridView1";
            // 
            // viewThesaurus
            // 
            this.viewThesaurus.GridControl = this.grdThesaurus;
            this.viewThesaurus.Name = "viewThesaurus";
            this.viewThesaurus.OptionsView.AllowCellMerge = true;
            // 
            // tabDictionary
            // 
            this.tabDictionary.Name = "tabDictionary";
            this.tabDictionary.Controls.Add(this.rtxtDictionary);
            this.tabDictionary.Text = "Dictionary";
            this.tabDictionary.Size = new System.Drawing.Size(865, 436);
            // 
            // rtxtDictionary
            // 
            this.rtxtDictionary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtDictionary.Location = new System.Drawing.Point(0, 0);
            this.rtxtDictionary.Name = "rtxtDictionary";
            this.rtxtDictionary.Options.MailMerge.KeepLastParagraph = false;
            this.rtxtDictionary.ReadOnly = true;
            this.rtxtDictionary.Size = new System.Drawing.Size(865, 436);
            this.rtxtDictionary.TabIndex = 1;
            // 
            // tabSearchResults
            // 
            this.tabSearchResults.Name = "tabSearchResults";
            this.tabSearchResults.Controls.Add(this.grdResults);
            this.tabSearchResults.Text = "Search Results";
            this.tabSearchResults.Size = new System.Drawing.Size(865, 436);
            // 
            // grdResults
            // 
            this.grdResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResults.Location = new System.Drawing.Point(0, 0);
            this.grdResults.MainView = this.viewResults;
            this.grdResults.Name = "grdResults";
            this.grdResults.Size = new System.Drawing.Size(865, 436);
            this.grdResults.TabIndex = 0;
            this.grdResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2,
            this.viewResults});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grdResults;
            this.gridView2.Name = "gridView2";
            // 
            // viewResults
            // 
            this.viewResults.GridControl = this.grdResults;
            this.viewResults.Name = "viewResults";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(313, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(120, 46);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtFind
            // 
            this.txtFind.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFind.Location = new System.Drawing.Point(13, 10);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(285, 26);
            this.txtFind.TabIndex = 8;
            // 
            // lblFound
            // 
            this.lblFound.AutoSize = true;
            this.lblFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFound.Location = new System.Drawing.Point(450, 27);
            this.lblFound.Name = "lblFound";
            this.lblFound.Size = new System.Drawing.Size(58, 18);
            this.lblFound.TabIndex = 9;
            // 
            // btnPreviousChapter
            // 
            this.btnPreviousChapter.FlatAppearance.BorderSize = 0;
            this.btnPreviousChapter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreviousChapter.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviousChapter.Image")));
            this.btnPreviousChapter.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPreviousChapter.Location = new System.Drawing.Point(777, 80);
            this.btnPreviousChapter.Name = "btnPreviousChapter";
            this.btnPreviousChapter.Size = new System.Drawing.Size(75, 76);
            this.btnPreviousChapter.TabIndex = 13;
            this.btnPreviousChapter.Text = "Previous";
            this.btnPreviousChapter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPreviousChapter.UseVisualStyleBackColor = true;
            this.btnPreviousChapter.Click += new System.EventHandler(this.btnPreviousChapter_Click);
            // 
            // btnNextChapter
            // 
            this.btnNextChapter.FlatAppearance.BorderSize = 0;
            this.btnNextChapter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextChapter.Image = ((System.Drawing.Image)(resources.GetObject("btnNextChapter.Image")));
            this.btnNextChapter.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnNextChapter.Location = new System.Drawing.Point(858, 80);
            this.btnNextChapter.Name = "btnNextChapter";
            this.btnNextChapter.Size = new System.Drawing.Size(75, 76);
            this.btnNextChapter.TabIndex = 14;
            this.btnNextChapter.Text = "&Next";
            this.btnNextChapter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnNextChapter.UseVisualStyleBackColor = true;
            this.btnNextChapter.Click += new System.EventHandler(this.btnNextChapter_Click);
            // 
            // pnlTranslations
            // 
            this.pnlTranslations.Controls.Add(this.btnNextChapter);
            this.pnlTranslations.Controls.Add(this.btnPreviousChapter);
            this.pnlTranslations.Controls.Add(this.popupSearch);
            this.pnlTranslations.Controls.Add(this.label4);
            this.pnlTranslations.Controls.Add(this.comboBox1);
            this.pnlTranslations.Controls.Add(this.cmbTranslations);
            this.pnlTranslations.Controls.Add(this.cmbChapter);
            this.pnlTranslations.Controls.Add(this.label3);
            this.pnlTranslations.Controls.Add(this.lblTranslations);
            this.pnlTranslations.Controls.Add(this.cmbBooks);
            this.pnlTranslations.Controls.Add(this.lblBooks);
            this.pnlTranslations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTranslations.Location = new System.Drawing.Point(3, 43);
            this.pnlTranslations.Name = "pnlTranslations";
            this.pnlTranslations.Size = new System.Drawing.Size(1104, 174);
            this.pnlTranslations.TabIndex = 6;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.grdContents, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.MainToolBar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlTranslations, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1110, 677);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // grdContents
            // 
            this.grdContents.AllowUserToAddRows = false;
            this.grdContents.AllowUserToDeleteRows = false;
            this.grdContents.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdContents.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grdContents.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grdContents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdContents.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdContents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdContents.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdContents.GridColor = System.Drawing.SystemColors.Control;
            this.grdContents.Location = new System.Drawing.Point(3, 223);
            this.grdContents.Name = "grdContents";
            this.grdContents.RowHeadersVisible = false;
            this.grdContents.Size = new System.Drawing.Size(1104, 451);
            this.grdContents.TabIndex = 7;
            // 
            // frmBibleBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1110, 677);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBibleBook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bible Reader";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MainToolBar.ResumeLayout(false);
            this.MainToolBar.PerformLayout();
            this.cMnuCopy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSearchContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdThesaurus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewThesaurus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewResults)).EndInit();
            this.pnlTranslations.ResumeLayout(false);
            this.pnlTranslations.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdContents)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStrip MainToolBar;
        private System.Windows.Forms.ToolStripButton btnImport;
        private System.Windows.Forms.ToolStripButton btnUpdateDictionary;
        private System.Windows.Forms.ContextMenuStrip cMnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripButton btnUpdateThesaurus;
        private System.Windows.Forms.ToolStripButton btnAbout;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.Windows.Forms.Panel pnlTranslations;
        private System.Windows.Forms.Button btnNextChapter;
        private System.Windows.Forms.Button btnPreviousChapter;
        private DevExpress.XtraEditors.PopupContainerEdit popupSearch;
        private DevExpress.XtraEditors.PopupContainerControl popupSearchContainer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox cmbTranslations;
        private System.Windows.Forms.ComboBox cmbChapter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTranslations;
        private System.Windows.Forms.ComboBox cmbBooks;
        private System.Windows.Forms.Label lblBooks;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private DevExpress.XtraTab.XtraTabControl tabTools;
        private DevExpress.XtraTab.XtraTabPage tabThesaurus;
        private DevExpress.XtraGrid.GridControl grdThesaurus;
        private DevExpress.XtraGrid.Views.Grid.GridView viewThesaurus;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTab.XtraTabPage tabDictionary;
        private DevExpress.XtraRichEdit.RichEditControl rtxtDictionary;
        private DevExpress.XtraTab.XtraTabPage tabSearchResults;
        private DevExpress.XtraGrid.GridControl grdResults;
        private DevExpress.XtraGrid.Views.Grid.GridView viewResults;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Label lblFound;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView grdContents;
    }
}
