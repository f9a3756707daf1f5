namespace QIOutlookAddIn
{
    partial class SelectOrg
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectOrg));
            this.toolTipQI = new System.Windows.Forms.ToolTip(this.components);
            this.panelZaklad = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvOrgList = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chTown = new System.Windows.Forms.ColumnHeader();
            this.chStreet = new System.Windows.Forms.ColumnHeader();
            this.chZip = new System.Windows.Forms.ColumnHeader();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.shPobocka = new System.Windows.Forms.ColumnHeader();
            this.panelFiltr = new System.Windows.Forms.Panel();
            this.textBoxFilterEmail = new System.Windows.Forms.TextBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.textBoxPersonName = new System.Windows.Forms.TextBox();
            this.labelItemsCount = new System.Windows.Forms.Label();
            this.labItemsCount = new System.Windows.Forms.Label();
            this.labFilterBy = new System.Windows.Forms.Label();
            this.checkBoxNazev = new System.Windows.Forms.CheckBox();
            this.btnLoadQI = new System.Windows.Forms.Button();
            this.textBoxFilterNazev = new System.Windows.Forms.TextBox();
            this.checkBoxJeClenemOrg = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelZaklad.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelFiltr.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelZaklad
            // 
            this.panelZaklad.Controls.Add(this.panel1);
            this.panelZaklad.Controls.Add(this.panelFiltr);
            resources.ApplyResources(this.panelZaklad, "panelZaklad");
            this.panelZaklad.Name = "panelZaklad";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvOrgList);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lvOrgList
            // 
            this.lvOrgList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chTown,
            this.chStreet,
            this.chZip,
            this.chCode,
            this.shPobocka});
            resources.ApplyResources(this.lvOrgList, "lvOrgList");
            this.lvOrgList.FullRowSelect = true;
            this.lvOrgList.GridLines = true;
            this.lvOrgList.HideSelection = false;
            this.lvOrgList.MultiSelect = false;
            this.lvOrgList.Name = "lvOrgList";
            this.lvOrgList.ShowGroups = false;
            this.lvOrgList.UseCompatibleStateImageBehavior = false;
            this.lvOrgList.View = System.Windows.Forms.View.Details;
            this.lvOrgList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvOrgList_ColumnClick);
            this.lvOrgList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvOrgList_RetrieveVirtualItem);
            this.lvOrgList.Enter += new System.EventHandler(this.lvOrgList_Enter);
            this.lvOrgList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvOrgList_KeyDown);
            this.lvOrgList.Leave += new System.EventHandler(this.lvOrgList_Leave);
            this.lvOrgList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvOrgList_MouseDoubleClick);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // chTown
            // 
            resources.ApplyResources(this.chTown, "chTown");
            // 
            // chStreet
            // 
            resources.ApplyResources(this.chStreet, "chStreet");
            // 
            // chZip
            // 
            resources.ApplyResources(this.chZip, "chZip");
            // 
            // chCode
            // 
            resources.ApplyResources(this.chCode, "chCode");
            // 
            // shPobocka
            // 
            resources.ApplyResources(this.shPobocka, "shPobocka");
            // 
            // panelFiltr
            // 
            this.panelFiltr.Controls.Add(this.textBoxFilterEmail);
            this.panelFiltr.Controls.Add(this.checkBoxEmail);
            this.panelFiltr.Controls.Add(this.textBoxPersonName);
            this.panelFiltr.Controls.Add(this.labelItemsCount);
            this.panelFiltr.Controls.Add(this.labItemsCount);
            this.panelFiltr.Controls.Add(this.labFilterBy);
            this.panelFiltr.Controls.Add(this.checkBoxNazev);
            this.panelFiltr.Controls.Add(this.btnLoadQI);
            this.panelFiltr.Controls.Add(this.textBoxFilterNazev);
            this.panelFiltr.Controls.Add(this.checkBoxJeClenemOrg);
            resources.ApplyResources(this.panelFiltr, "panelFiltr");
            this.panelFiltr.Name = "panelFiltr";
            // 
            // textBoxFilterEmail
            // 
            resources.ApplyResources(this.textBoxFilterEmail, "textBoxFilterEmail");
            this.textBoxFilterEmail.Name = "textBoxFilterEmail";
            this.textBoxFilterEmail.ReadOnly = true;
            this.textBoxFilterEmail.TabStop = false;
            // 
            // checkBoxEmail
            // 
            resources.ApplyResources(this.checkBoxEmail, "checkBoxEmail");
            this.checkBoxEmail.Checked = true;
            this.checkBoxEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            // 
            // textBoxPersonName
            // 
            resources.ApplyResources(this.textBoxPersonName, "textBoxPersonName");
            this.textBoxPersonName.Name = "textBoxPersonName";
            this.textBoxPersonName.ReadOnly = true;
            this.textBoxPersonName.TabStop = false;
            // 
            // labelItemsCount
            // 
            resources.ApplyResources(this.labelItemsCount, "labelItemsCount");
            this.labelItemsCount.Name = "labelItemsCount";
            // 
            // labItemsCount
            // 
            resources.ApplyResources(this.labItemsCount, "labItemsCount");
            this.labItemsCount.Name = "labItemsCount";
            // 
            // labFilterBy
            // 
            resources.ApplyResources(this.labFilterBy, "labFilterBy");
            this.labFilterBy.Name = "labFilterBy";
            // 
            // checkBoxNazev
            // 
            resources.ApplyResources(this.checkBoxNazev, "checkBoxNazev");
            this.checkBoxNazev.Checked = true;
            this.checkBoxNazev.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNazev.Name = "checkBoxNazev";
            this.checkBoxNazev.UseVisualStyleBackColor = true;
            // 
            // btnLoadQI
            // 
            resources.ApplyResources(this.btnLoadQI, "btnLoadQI");
            this.btnLoadQI.Name = "btnLoadQI";
            this.btnLoadQI.UseVisualStyleBackColor = true;
            this.btnLoadQI.Click += new System.EventHandler(this.btnLoadQI_Click);
            // 
            // textBoxFilterNazev
            // 
            resources.ApplyResources(this.textBoxFilterNazev, "textBoxFilterNazev");
            this.textBoxFilterNazev.Name = "textBoxFilterNazev";
            this.textBoxFilterNazev.TextChanged += new System.EventHandler(this.textBoxFilterNazev_TextChanged);
            // 
            // checkBoxJeClenemOrg
            // 
            resources.ApplyResources(this.checkBoxJeClenemOrg, "checkBoxJeClenemOrg");
            this.checkBoxJeClenemOrg.Checked = true;
            this.checkBoxJeClenemOrg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJeClenemOrg.Name = "checkBoxJeClenemOrg";
            this.checkBoxJeClenemOrg.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // SelectOrg
            // 
            this.AcceptButton = this.btnLoadQI;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelZaklad);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SelectOrgFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SelectOrgFormLocation;
            this.Name = "SelectOrg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectOrg_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectOrg_FormClosed);
            this.Shown += new System.EventHandler(this.SelectOrg_Shown);
            this.panelZaklad.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelFiltr.ResumeLayout(false);
            this.panelFiltr.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipQI;
        private System.Windows.Forms.Panel panelZaklad;
        private System.Windows.Forms.Panel panelFiltr;
        private System.Windows.Forms.Button btnLoadQI;
        public System.Windows.Forms.TextBox textBoxFilterNazev;
        private System.Windows.Forms.CheckBox checkBoxNazev;
        private System.Windows.Forms.CheckBox checkBoxJeClenemOrg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView lvOrgList;
        private System.Windows.Forms.ColumnHeader chTown;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.Label labFilterBy;
        private System.Windows.Forms.Label labelItemsCount;
        private System.Windows.Forms.Label labItemsCount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelBottom;
        public System.Windows.Forms.TextBox textBoxPersonName;
        private System.Windows.Forms.ColumnHeader chStreet;
        private System.Windows.Forms.ColumnHeader chZip;
        private System.Windows.Forms.ColumnHeader chCode;
        public System.Windows.Forms.TextBox textBoxFilterEmail;
        public System.Windows.Forms.CheckBox checkBoxEmail;
        private System.Windows.Forms.ColumnHeader shPobocka;
    }
}
