namespace QIOutlookAddIn
{
    partial class SendEmailToQI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendEmailToQI));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxEmail = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPerson = new System.Windows.Forms.TextBox();
            this.btnSelectPerson = new System.Windows.Forms.Button();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.textBoxOrg = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSelectAction = new System.Windows.Forms.Button();
            this.textBoxAction = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxPerson = new System.Windows.Forms.CheckBox();
            this.checkBoxOrg = new System.Windows.Forms.CheckBox();
            this.checkBoxAction = new System.Windows.Forms.CheckBox();
            this.comboBoxEmailType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxDocument = new System.Windows.Forms.TextBox();
            this.btnSelectDocument = new System.Windows.Forms.Button();
            this.checkBoxDocument = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveAttachments = new System.Windows.Forms.CheckBox();
            this.btnSource = new System.Windows.Forms.Button();
            this.cbSendEmailFormatted = new System.Windows.Forms.CheckBox();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSelectAttach = new System.Windows.Forms.Button();
            this.textBoxSelectedAttach = new System.Windows.Forms.TextBox();
            this.labelMarkBottom = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxEmail
            // 
            resources.ApplyResources(this.comboBoxEmail, "comboBoxEmail");
            this.comboBoxEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmail.FormattingEnabled = true;
            this.comboBoxEmail.Name = "comboBoxEmail";
            this.comboBoxEmail.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmail_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxPerson
            // 
            resources.ApplyResources(this.textBoxPerson, "textBoxPerson");
            this.textBoxPerson.Name = "textBoxPerson";
            this.textBoxPerson.TextChanged += new System.EventHandler(this.textBoxPerson_TextChanged);
            this.textBoxPerson.Enter += new System.EventHandler(this.textBoxPerson_Enter);
            this.textBoxPerson.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPerson_KeyDown);
            this.textBoxPerson.Leave += new System.EventHandler(this.textBoxPerson_Leave);
            this.textBoxPerson.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxPerson_MouseDown);
            // 
            // btnSelectPerson
            // 
            resources.ApplyResources(this.btnSelectPerson, "btnSelectPerson");
            this.btnSelectPerson.Name = "btnSelectPerson";
            this.btnSelectPerson.UseVisualStyleBackColor = true;
            this.btnSelectPerson.Click += new System.EventHandler(this.btnSelectPerson_Click);
            // 
            // btnSelectOrg
            // 
            resources.ApplyResources(this.btnSelectOrg, "btnSelectOrg");
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // textBoxOrg
            // 
            resources.ApplyResources(this.textBoxOrg, "textBoxOrg");
            this.textBoxOrg.Name = "textBoxOrg";
            this.textBoxOrg.TextChanged += new System.EventHandler(this.textBoxOrg_TextChanged);
            this.textBoxOrg.Enter += new System.EventHandler(this.textBoxOrg_Enter);
            this.textBoxOrg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxOrg_KeyDown);
            this.textBoxOrg.Leave += new System.EventHandler(this.textBoxOrg_Leave);
            this.textBoxOrg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxOrg_MouseDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnSelectAction
            // 
            resources.ApplyResources(this.btnSelectAction, "btnSelectAction");
            this.btnSelectAction.Name = "btnSelectAction";
            this.btnSelectAction.UseVisualStyleBackColor = true;
            this.btnSelectAction.Click += new System.EventHandler(this.btnSelectAction_Click);
            // 
            // textBoxAction
            // 
            resources.ApplyResources(this.textBoxAction, "textBoxAction");
            this.textBoxAction.Name = "textBoxAction";
            this.textBoxAction.TextChanged += new System.EventHandler(this.textBoxAction_TextChanged);
            this.textBoxAction.Enter += new System.EventHandler(this.textBoxAction_Enter);
            this.textBoxAction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxAction_KeyDown);
            this.textBoxAction.Leave += new System.EventHandler(this.textBoxAction_Leave);
            this.textBoxAction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxAction_MouseDown);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // checkBoxPerson
            // 
            resources.ApplyResources(this.checkBoxPerson, "checkBoxPerson");
            this.checkBoxPerson.Name = "checkBoxPerson";
            this.checkBoxPerson.UseVisualStyleBackColor = true;
            // 
            // checkBoxOrg
            // 
            resources.ApplyResources(this.checkBoxOrg, "checkBoxOrg");
            this.checkBoxOrg.Name = "checkBoxOrg";
            this.checkBoxOrg.UseVisualStyleBackColor = true;
            // 
            // checkBoxAction
            // 
            resources.ApplyResources(this.checkBoxAction, "checkBoxAction");
            this.checkBoxAction.Name = "checkBoxAction";
            this.checkBoxAction.UseVisualStyleBackColor = true;
            // 
            // comboBoxEmailType
            // 
            resources.ApplyResources(this.comboBoxEmailType, "comboBoxEmailType");
            this.comboBoxEmailType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmailType.FormattingEnabled = true;
            this.comboBoxEmailType.Items.AddRange(new object[] {
            resources.GetString("comboBoxEmailType.Items"),
            resources.GetString("comboBoxEmailType.Items1")});
            this.comboBoxEmailType.Name = "comboBoxEmailType";
            this.comboBoxEmailType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmailType_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxDocument
            // 
            resources.ApplyResources(this.textBoxDocument, "textBoxDocument");
            this.textBoxDocument.Name = "textBoxDocument";
            this.textBoxDocument.TextChanged += new System.EventHandler(this.textBoxDocument_TextChanged);
            this.textBoxDocument.Enter += new System.EventHandler(this.textBoxDocument_Enter);
            this.textBoxDocument.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxDocument_KeyDown);
            this.textBoxDocument.Leave += new System.EventHandler(this.textBoxDocument_Leave);
            this.textBoxDocument.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxDocument_MouseDown);
            // 
            // btnSelectDocument
            // 
            resources.ApplyResources(this.btnSelectDocument, "btnSelectDocument");
            this.btnSelectDocument.Name = "btnSelectDocument";
            this.btnSelectDocument.UseVisualStyleBackColor = true;
            this.btnSelectDocument.Click += new System.EventHandler(this.btnSelectDocument_Click);
            // 
            // checkBoxDocument
            // 
            resources.ApplyResources(this.checkBoxDocument, "checkBoxDocument");
            this.checkBoxDocument.Name = "checkBoxDocument";
            this.checkBoxDocument.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveAttachments
            // 
            resources.ApplyResources(this.checkBoxSaveAttachments, "checkBoxSaveAttachments");
            this.checkBoxSaveAttachments.Name = "checkBoxSaveAttachments";
            this.checkBoxSaveAttachments.UseVisualStyleBackColor = true;
            this.checkBoxSaveAttachments.CheckedChanged += new System.EventHandler(this.checkBoxSaveAttachments_CheckedChanged);
            // 
            // btnSource
            // 
            resources.ApplyResources(this.btnSource, "btnSource");
            this.btnSource.Name = "btnSource";
            this.btnSource.UseVisualStyleBackColor = true;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // cbSendEmailFormatted
            // 
            resources.ApplyResources(this.cbSendEmailFormatted, "cbSendEmailFormatted");
            this.cbSendEmailFormatted.Name = "cbSendEmailFormatted";
            this.cbSendEmailFormatted.UseVisualStyleBackColor = true;
            // 
            // textBoxNote
            // 
            resources.ApplyResources(this.textBoxNote, "textBoxNote");
            this.textBoxNote.Name = "textBoxNote";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // btnSelectAttach
            // 
            resources.ApplyResources(this.btnSelectAttach, "btnSelectAttach");
            this.btnSelectAttach.Name = "btnSelectAttach";
            this.btnSelectAttach.UseVisualStyleBackColor = true;
            this.btnSelectAttach.Click += new System.EventHandler(this.btnSelectAttach_Click);
            // 
            // textBoxSelectedAttach
            // 
            resources.ApplyResources(this.textBoxSelectedAttach, "textBoxSelectedAttach");
            this.textBoxSelectedAttach.Name = "textBoxSelectedAttach";
            this.textBoxSelectedAttach.ReadOnly = true;
            // 
            // labelMarkBottom
            // 
            resources.ApplyResources(this.labelMarkBottom, "labelMarkBottom");
            this.labelMarkBottom.Name = "labelMarkBottom";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnSave);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnSource);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // SendEmailToQI
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.labelMarkBottom);
            this.Controls.Add(this.textBoxSelectedAttach);
            this.Controls.Add(this.btnSelectAttach);
            this.Controls.Add(this.textBoxNote);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbSendEmailFormatted);
            this.Controls.Add(this.checkBoxSaveAttachments);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBoxEmailType);
            this.Controls.Add(this.checkBoxDocument);
            this.Controls.Add(this.checkBoxAction);
            this.Controls.Add(this.checkBoxOrg);
            this.Controls.Add(this.checkBoxPerson);
            this.Controls.Add(this.btnSelectDocument);
            this.Controls.Add(this.btnSelectAction);
            this.Controls.Add(this.textBoxDocument);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxAction);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnSelectOrg);
            this.Controls.Add(this.textBoxOrg);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSelectPerson);
            this.Controls.Add(this.textBoxPerson);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxEmail);
            this.Controls.Add(this.label1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SendEmailToQIFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SendEmailToQIFormLocation;
            this.Name = "SendEmailToQI";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SendEmailToQI_FormClosed);
            this.Shown += new System.EventHandler(this.SendEmailToQI_Shown);
            this.Resize += new System.EventHandler(this.SendEmailToQI_Resize);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPerson;
        private System.Windows.Forms.Button btnSelectPerson;
        private System.Windows.Forms.Button btnSelectOrg;
        private System.Windows.Forms.TextBox textBoxOrg;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSelectAction;
        private System.Windows.Forms.TextBox textBoxAction;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox comboBoxEmail;
        private System.Windows.Forms.CheckBox checkBoxPerson;
        private System.Windows.Forms.CheckBox checkBoxOrg;
        private System.Windows.Forms.CheckBox checkBoxAction;
        private System.Windows.Forms.ComboBox comboBoxEmailType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxDocument;
        private System.Windows.Forms.Button btnSelectDocument;
        private System.Windows.Forms.CheckBox checkBoxDocument;
        private System.Windows.Forms.CheckBox checkBoxSaveAttachments;
        private System.Windows.Forms.Button btnSource;
        private System.Windows.Forms.CheckBox cbSendEmailFormatted;
        private System.Windows.Forms.TextBox textBoxNote;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnSelectAttach;
        private System.Windows.Forms.TextBox textBoxSelectedAttach;
        private System.Windows.Forms.Label labelMarkBottom;
        private System.Windows.Forms.Panel panelBottom;
    }
}
