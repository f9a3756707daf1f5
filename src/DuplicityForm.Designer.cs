namespace QIOutlookAddIn
{
    partial class DuplicityForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicityForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.contactChangesInfo = new System.Windows.Forms.RichTextBox();
            this.contactList = new System.Windows.Forms.ListView();
            this.chFullname = new System.Windows.Forms.ColumnHeader();
            this.chFunction = new System.Windows.Forms.ColumnHeader();
            this.chCompany = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.rbUpdateSelected = new System.Windows.Forms.RadioButton();
            this.rbAddNew = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnUpdate);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.contactChangesInfo);
            this.panel1.Controls.Add(this.contactList);
            this.panel1.Controls.Add(this.rbUpdateSelected);
            this.panel1.Controls.Add(this.rbAddNew);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // contactChangesInfo
            // 
            resources.ApplyResources(this.contactChangesInfo, "contactChangesInfo");
            this.contactChangesInfo.BackColor = System.Drawing.SystemColors.Window;
            this.contactChangesInfo.Name = "contactChangesInfo";
            this.contactChangesInfo.ReadOnly = true;
            // 
            // contactList
            // 
            resources.ApplyResources(this.contactList, "contactList");
            this.contactList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFullname,
            this.chFunction,
            this.chCompany,
            this.chEmail});
            this.contactList.FullRowSelect = true;
            this.contactList.GridLines = true;
            this.contactList.HideSelection = false;
            this.contactList.MultiSelect = false;
            this.contactList.Name = "contactList";
            this.contactList.ShowGroups = false;
            this.contactList.UseCompatibleStateImageBehavior = false;
            this.contactList.View = System.Windows.Forms.View.Details;
            this.contactList.SelectedIndexChanged += new System.EventHandler(this.contactList_SelectedIndexChanged);
            // 
            // chFullname
            // 
            resources.ApplyResources(this.chFullname, "chFullname");
            // 
            // chFunction
            // 
            resources.ApplyResources(this.chFunction, "chFunction");
            // 
            // chCompany
            // 
            resources.ApplyResources(this.chCompany, "chCompany");
            // 
            // chEmail
            // 
            resources.ApplyResources(this.chEmail, "chEmail");
            // 
            // rbUpdateSelected
            // 
            resources.ApplyResources(this.rbUpdateSelected, "rbUpdateSelected");
            this.rbUpdateSelected.Name = "rbUpdateSelected";
            this.rbUpdateSelected.UseVisualStyleBackColor = true;
            // 
            // rbAddNew
            // 
            resources.ApplyResources(this.rbAddNew, "rbAddNew");
            this.rbAddNew.Checked = true;
            this.rbAddNew.Name = "rbAddNew";
            this.rbAddNew.TabStop = true;
            this.rbAddNew.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DuplicityForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Name = "DuplicityForm";
            this.Load += new System.EventHandler(this.DuplicityForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbUpdateSelected;
        private System.Windows.Forms.RadioButton rbAddNew;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView contactList;
        private System.Windows.Forms.ColumnHeader chFullname;
        private System.Windows.Forms.ColumnHeader chFunction;
        private System.Windows.Forms.ColumnHeader chCompany;
        private System.Windows.Forms.ColumnHeader chEmail;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox contactChangesInfo;
    }
}
