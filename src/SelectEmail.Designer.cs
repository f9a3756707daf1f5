namespace QIOutlookAddIn
{
    partial class SelectEmail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEmail));
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelEmails = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.toolTipQI = new System.Windows.Forms.ToolTip(this.components);
            this.panelZaklad = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvEmailList = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.chSubj = new System.Windows.Forms.ColumnHeader();
            this.chNote = new System.Windows.Forms.ColumnHeader();
            this.chRole = new System.Windows.Forms.ColumnHeader();
            this.chPobocka = new System.Windows.Forms.ColumnHeader();
            this.panelFiltr = new System.Windows.Forms.Panel();
            this.checkBoxPobocka = new System.Windows.Forms.CheckBox();
            this.labelItemsCount = new System.Windows.Forms.Label();
            this.labItemsCount = new System.Windows.Forms.Label();
            this.labFilterBy = new System.Windows.Forms.Label();
            this.checkBoxPoznamka = new System.Windows.Forms.CheckBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.btnLoadQI = new System.Windows.Forms.Button();
            this.checkBoxObchPartner = new System.Windows.Forms.CheckBox();
            this.textBoxFilterValue = new System.Windows.Forms.TextBox();
            this.checkBoxNazev = new System.Windows.Forms.CheckBox();
            this.labValue = new System.Windows.Forms.Label();
            this.panelBottom.SuspendLayout();
            this.panelZaklad.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelFiltr.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.labelEmails);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // labelEmails
            // 
            resources.ApplyResources(this.labelEmails, "labelEmails");
            this.labelEmails.Name = "labelEmails";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            this.panel1.Controls.Add(this.lvEmailList);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lvEmailList
            // 
            this.lvEmailList.CheckBoxes = true;
            this.lvEmailList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chEmail,
            this.chSubj,
            this.chNote,
            this.chRole,
            this.chPobocka});
            resources.ApplyResources(this.lvEmailList, "lvEmailList");
            this.lvEmailList.FullRowSelect = true;
            this.lvEmailList.GridLines = true;
            this.lvEmailList.HideSelection = false;
            this.lvEmailList.Name = "lvEmailList";
            this.lvEmailList.ShowGroups = false;
            this.lvEmailList.UseCompatibleStateImageBehavior = false;
            this.lvEmailList.View = System.Windows.Forms.View.Details;
            this.lvEmailList.VirtualMode = true;
            this.lvEmailList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvEmailList_ColumnClick);
            this.lvEmailList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvEmailList_ItemChecked);
            this.lvEmailList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvEmailList_RetrieveVirtualItem);
            this.lvEmailList.Enter += new System.EventHandler(this.lvEmailList_Enter);
            this.lvEmailList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lvEmailList_KeyPress);
            this.lvEmailList.Leave += new System.EventHandler(this.lvEmailList_Leave);
            this.lvEmailList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvEmailList_MouseDoubleClick);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            this.chName.Width = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNameWidth;
            // 
            // chEmail
            // 
            resources.ApplyResources(this.chEmail, "chEmail");
            this.chEmail.Width = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmailchEmailWidth;
            // 
            // chSubj
            // 
            resources.ApplyResources(this.chSubj, "chSubj");
            this.chSubj.Width = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmailchSubjWidth;
            // 
            // chNote
            // 
            resources.ApplyResources(this.chNote, "chNote");
            this.chNote.Width = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNoteWidth;
            // 
            // chRole
            // 
            resources.ApplyResources(this.chRole, "chRole");
            // 
            // chPobocka
            // 
            resources.ApplyResources(this.chPobocka, "chPobocka");
            // 
            // panelFiltr
            // 
            this.panelFiltr.Controls.Add(this.checkBoxPobocka);
            this.panelFiltr.Controls.Add(this.labelItemsCount);
            this.panelFiltr.Controls.Add(this.labItemsCount);
            this.panelFiltr.Controls.Add(this.labFilterBy);
            this.panelFiltr.Controls.Add(this.checkBoxPoznamka);
            this.panelFiltr.Controls.Add(this.checkBoxEmail);
            this.panelFiltr.Controls.Add(this.btnLoadQI);
            this.panelFiltr.Controls.Add(this.checkBoxObchPartner);
            this.panelFiltr.Controls.Add(this.textBoxFilterValue);
            this.panelFiltr.Controls.Add(this.checkBoxNazev);
            this.panelFiltr.Controls.Add(this.labValue);
            resources.ApplyResources(this.panelFiltr, "panelFiltr");
            this.panelFiltr.Name = "panelFiltr";
            // 
            // checkBoxPobocka
            // 
            resources.ApplyResources(this.checkBoxPobocka, "checkBoxPobocka");
            this.checkBoxPobocka.Checked = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmail_PobockaOn;
            this.checkBoxPobocka.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmail_PobockaOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxPobocka.Name = "checkBoxPobocka";
            this.checkBoxPobocka.UseVisualStyleBackColor = true;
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
            // checkBoxPoznamka
            // 
            resources.ApplyResources(this.checkBoxPoznamka, "checkBoxPoznamka");
            this.checkBoxPoznamka.Checked = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmail_PoznamkaOn;
            this.checkBoxPoznamka.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmail_PoznamkaOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxPoznamka.Name = "checkBoxPoznamka";
            this.checkBoxPoznamka.UseVisualStyleBackColor = true;
            // 
            // checkBoxEmail
            // 
            resources.ApplyResources(this.checkBoxEmail, "checkBoxEmail");
            this.checkBoxEmail.Checked = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmail_EmailOn;
            this.checkBoxEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmail.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmail_EmailOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            // 
            // btnLoadQI
            // 
            resources.ApplyResources(this.btnLoadQI, "btnLoadQI");
            this.btnLoadQI.Name = "btnLoadQI";
            this.btnLoadQI.UseVisualStyleBackColor = true;
            this.btnLoadQI.Click += new System.EventHandler(this.btnLoadQI_Click);
            // 
            // checkBoxObchPartner
            // 
            resources.ApplyResources(this.checkBoxObchPartner, "checkBoxObchPartner");
            this.checkBoxObchPartner.Checked = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmail_ObchPartnerOn;
            this.checkBoxObchPartner.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmail_ObchPartnerOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxObchPartner.Name = "checkBoxObchPartner";
            this.checkBoxObchPartner.UseVisualStyleBackColor = true;
            // 
            // textBoxFilterValue
            // 
            resources.ApplyResources(this.textBoxFilterValue, "textBoxFilterValue");
            this.textBoxFilterValue.Name = "textBoxFilterValue";
            // 
            // checkBoxNazev
            // 
            resources.ApplyResources(this.checkBoxNazev, "checkBoxNazev");
            this.checkBoxNazev.Checked = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmail_NazevOn;
            this.checkBoxNazev.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNazev.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmail_NazevOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxNazev.Name = "checkBoxNazev";
            this.checkBoxNazev.UseVisualStyleBackColor = true;
            // 
            // labValue
            // 
            resources.ApplyResources(this.labValue, "labValue");
            this.labValue.Name = "labValue";
            // 
            // SelectEmail
            // 
            this.AcceptButton = this.btnLoadQI;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelZaklad);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SelectEmailFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SelectEmailFormLocation;
            this.Name = "SelectEmail";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectEmail_FormClosed);
            this.Load += new System.EventHandler(this.SelectEmail_Load);
            this.Shown += new System.EventHandler(this.SelectEmail_Shown);
            this.panelBottom.ResumeLayout(false);
            this.panelZaklad.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelFiltr.ResumeLayout(false);
            this.panelFiltr.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip toolTipQI;
        private System.Windows.Forms.Panel panelZaklad;
        private System.Windows.Forms.Panel panelFiltr;
        private System.Windows.Forms.Button btnLoadQI;
        public System.Windows.Forms.TextBox textBoxFilterValue;
        private System.Windows.Forms.Label labValue;
        private System.Windows.Forms.CheckBox checkBoxPoznamka;
        private System.Windows.Forms.CheckBox checkBoxEmail;
        private System.Windows.Forms.CheckBox checkBoxObchPartner;
        private System.Windows.Forms.CheckBox checkBoxNazev;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label labelEmails;
        private System.Windows.Forms.ListView lvEmailList;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.ColumnHeader chNote;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chSubj;
        private System.Windows.Forms.Label labFilterBy;
        private System.Windows.Forms.Label labelItemsCount;
        private System.Windows.Forms.Label labItemsCount;
        private System.Windows.Forms.ColumnHeader chRole;
        private System.Windows.Forms.CheckBox checkBoxPobocka;
        private System.Windows.Forms.ColumnHeader chPobocka;
    }
}
