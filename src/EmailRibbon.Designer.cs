using Microsoft.Office.Tools.Ribbon;

namespace QIOutlookAddIn
{
    partial class EmailRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public EmailRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailRibbon));
            this.tabQI = this.Factory.CreateRibbonTab();
            this.groupQIEmail = this.Factory.CreateRibbonGroup();
            this.btnSelectEmail = this.Factory.CreateRibbonButton();
            this.tabQI.SuspendLayout();
            this.groupQIEmail.SuspendLayout();
            // 
            // tabQI
            // 
            this.tabQI.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabQI.ControlId.OfficeId = "TabNewMailMessage";
            this.tabQI.Groups.Add(this.groupQIEmail);
            resources.ApplyResources(this.tabQI, "tabQI");
            this.tabQI.Name = "tabQI";
            // 
            // groupQIEmail
            // 
            this.groupQIEmail.Items.Add(this.btnSelectEmail);
      resources.ApplyResources(this.groupQIEmail, "groupQIEmail");
            this.groupQIEmail.Name = "groupQIEmail";
            // 
            // btnSelectEmail
            // 
            this.btnSelectEmail.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnSelectEmail, "btnSelectEmail");
            this.btnSelectEmail.Image = global::QIOutlookAddIn.Properties.Resources.SelectContact;
      this.btnSelectEmail.Name = "btnSelectEmail";
            this.btnSelectEmail.ShowImage = true;
            this.btnSelectEmail.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSelectEmail_Click);
            // 
            // EmailRibbon
            // 
            this.Name = "EmailRibbon";
            this.RibbonType = "Microsoft.Outlook.Mail.Compose";
            this.Tabs.Add(this.tabQI);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tabQI.ResumeLayout(false);
            this.tabQI.PerformLayout();
            this.groupQIEmail.ResumeLayout(false);
            this.groupQIEmail.PerformLayout();

        }

        #endregion

        internal RibbonTab tabQI;
        internal RibbonGroup groupQIEmail;
        internal RibbonButton btnSelectEmail;
    }
}
