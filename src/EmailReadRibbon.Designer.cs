using System.ComponentModel;
using Microsoft.Office.Tools.Ribbon;

namespace QIOutlookAddIn
{
    partial class EmailReadRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public EmailReadRibbon()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailReadRibbon));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.groupQIReadEmail = this.Factory.CreateRibbonGroup();
            this.btnSendEmailToQI = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.groupQIReadEmail.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.ControlId.OfficeId = "TabReadMessage";
            this.tab1.Groups.Add(this.groupQIReadEmail);
      resources.ApplyResources(this.tab1, "tab1");
            this.tab1.Name = "tab1";
            // 
            // groupQIReadEmail
            // 
            this.groupQIReadEmail.Items.Add(this.btnSendEmailToQI);
      resources.ApplyResources(this.groupQIReadEmail, "groupQIReadEmail");
            this.groupQIReadEmail.Name = "groupQIReadEmail";
            // 
            // btnSendEmailToQI
            // 
            this.btnSendEmailToQI.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSendEmailToQI.Image = global::QIOutlookAddIn.Properties.Resources.SendToQI;
      resources.ApplyResources(this.btnSendEmailToQI, "btnSendEmailToQI");
            this.btnSendEmailToQI.Name = "btnSendEmailToQI";
            this.btnSendEmailToQI.ShowImage = true;
            this.btnSendEmailToQI.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSendEmailToQI_Click);
            // 
            // EmailReadRibbon
            // 
            this.Name = "EmailReadRibbon";
            this.RibbonType = "Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.groupQIReadEmail.ResumeLayout(false);
            this.groupQIReadEmail.PerformLayout();

        }

        #endregion

        internal RibbonTab tab1;
        internal RibbonGroup groupQIReadEmail;
        internal RibbonButton btnSendEmailToQI;
    }
}
