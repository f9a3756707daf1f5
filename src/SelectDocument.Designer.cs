namespace QIOutlookAddIn
{
  partial class SelectDocument
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolTip toolTipQI;
    private System.Windows.Forms.Panel panelZaklad;
    private System.Windows.Forms.Panel panelFiltr;
    private System.Windows.Forms.Button btnLoadQI;
    public System.Windows.Forms.TextBox textBoxEvidencniCislo;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ListView lvDocumentList;
    private System.Windows.Forms.ColumnHeader chUserCreated;
    private System.Windows.Forms.ColumnHeader chDocCode;
    private System.Windows.Forms.Label labelItemsCount;
    private System.Windows.Forms.Label labItemsCount;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Panel panelBottom;
    private System.Windows.Forms.ColumnHeader chDateCreated;
    private System.Windows.Forms.ColumnHeader chForeinCode;
    private System.Windows.Forms.ColumnHeader chSubject;
    private System.Windows.Forms.ColumnHeader chDocType;
    private System.Windows.Forms.Label labFilterBy;
    private System.Windows.Forms.CheckBox checkBoxEvidencniCislo;
    private System.Windows.Forms.CheckBox checkBoxPartner;
    public System.Windows.Forms.TextBox textBoxPartner;
    private System.Windows.Forms.CheckBox checkBoxVariabilniSymbol;
    public System.Windows.Forms.TextBox textBoxVariabilniSymbol;
    private System.Windows.Forms.CheckBox checkBoxCiziCislo;
    public System.Windows.Forms.TextBox textBoxCiziCislo;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDocument));
      this.toolTipQI = new System.Windows.Forms.ToolTip(this.components);
      this.panelZaklad = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lvDocumentList = new System.Windows.Forms.ListView();
      this.chDocCode = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.chDateCreated = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.chUserCreated = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.chSubject = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.chForeinCode = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.chDocType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.panelFiltr = new System.Windows.Forms.Panel();
      this.checkBoxPartner = new System.Windows.Forms.CheckBox();
      this.textBoxPartner = new System.Windows.Forms.TextBox();
      this.checkBoxVariabilniSymbol = new System.Windows.Forms.CheckBox();
      this.textBoxVariabilniSymbol = new System.Windows.Forms.TextBox();
      this.checkBoxCiziCislo = new System.Windows.Forms.CheckBox();
      this.textBoxCiziCislo = new System.Windows.Forms.TextBox();
      this.checkBoxEvidencniCislo = new System.Windows.Forms.CheckBox();
      this.labelItemsCount = new System.Windows.Forms.Label();
      this.labItemsCount = new System.Windows.Forms.Label();
      this.labFilterBy = new System.Windows.Forms.Label();
      this.btnLoadQI = new System.Windows.Forms.Button();
      this.textBoxEvidencniCislo = new System.Windows.Forms.TextBox();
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
      this.panel1.Controls.Add(this.lvDocumentList);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // lvDocumentList
      // 
      this.lvDocumentList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDocCode,
            this.chDateCreated,
            this.chUserCreated,
            this.chSubject,
            this.chForeinCode,
            this.chDocType});
      resources.ApplyResources(this.lvDocumentList, "lvDocumentList");
      this.lvDocumentList.FullRowSelect = true;
      this.lvDocumentList.GridLines = true;
      this.lvDocumentList.HideSelection = false;
      this.lvDocumentList.MultiSelect = false;
      this.lvDocumentList.Name = "lvDocumentList";
      this.lvDocumentList.ShowGroups = false;
      this.lvDocumentList.UseCompatibleStateImageBehavior = false;
      this.lvDocumentList.View = System.Windows.Forms.View.Details;
      this.lvDocumentList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDocumentList_ColumnClick);
      this.lvDocumentList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvDocumentList_RetrieveVirtualItem);
      this.lvDocumentList.Enter += new System.EventHandler(this.lvDocumentList_Enter);
      this.lvDocumentList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvDocumentList_KeyDown);
      this.lvDocumentList.Leave += new System.EventHandler(this.lvDocumentList_Leave);
      this.lvDocumentList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvDocumentList_MouseDoubleClick);
      // 
      // chDocCode
      // 
      resources.ApplyResources(this.chDocCode, "chDocCode");
      // 
      // chDateCreated
      // 
      resources.ApplyResources(this.chDateCreated, "chDateCreated");
      // 
      // chUserCreated
      // 
      resources.ApplyResources(this.chUserCreated, "chUserCreated");
      // 
      // chSubject
      // 
      resources.ApplyResources(this.chSubject, "chSubject");
      // 
      // chForeinCode
      // 
      resources.ApplyResources(this.chForeinCode, "chForeinCode");
      // 
      // chDocType
      // 
      resources.ApplyResources(this.chDocType, "chDocType");
      // 
      // panelFiltr
      // 
      this.panelFiltr.Controls.Add(this.checkBoxPartner);
      this.panelFiltr.Controls.Add(this.textBoxPartner);
      this.panelFiltr.Controls.Add(this.checkBoxVariabilniSymbol);
      this.panelFiltr.Controls.Add(this.textBoxVariabilniSymbol);
      this.panelFiltr.Controls.Add(this.checkBoxCiziCislo);
      this.panelFiltr.Controls.Add(this.textBoxCiziCislo);
      this.panelFiltr.Controls.Add(this.checkBoxEvidencniCislo);
      this.panelFiltr.Controls.Add(this.labelItemsCount);
      this.panelFiltr.Controls.Add(this.labItemsCount);
      this.panelFiltr.Controls.Add(this.labFilterBy);
      this.panelFiltr.Controls.Add(this.btnLoadQI);
      this.panelFiltr.Controls.Add(this.textBoxEvidencniCislo);
      resources.ApplyResources(this.panelFiltr, "panelFiltr");
      this.panelFiltr.Name = "panelFiltr";
      // 
      // checkBoxPartner
      // 
      resources.ApplyResources(this.checkBoxPartner, "checkBoxPartner");
      this.checkBoxPartner.Name = "checkBoxPartner";
      this.checkBoxPartner.UseVisualStyleBackColor = true;
      // 
      // textBoxPartner
      // 
      resources.ApplyResources(this.textBoxPartner, "textBoxPartner");
      this.textBoxPartner.Name = "textBoxPartner";
      this.textBoxPartner.TextChanged += new System.EventHandler(this.textBoxPartner_TextChanged);
      // 
      // checkBoxVariabilniSymbol
      // 
      resources.ApplyResources(this.checkBoxVariabilniSymbol, "checkBoxVariabilniSymbol");
      this.checkBoxVariabilniSymbol.Name = "checkBoxVariabilniSymbol";
      this.checkBoxVariabilniSymbol.UseVisualStyleBackColor = true;
      // 
      // textBoxVariabilniSymbol
      // 
      resources.ApplyResources(this.textBoxVariabilniSymbol, "textBoxVariabilniSymbol");
      this.textBoxVariabilniSymbol.Name = "textBoxVariabilniSymbol";
      this.textBoxVariabilniSymbol.TextChanged += new System.EventHandler(this.textBoxVariabilniSymbol_TextChanged);
      // 
      // checkBoxCiziCislo
      // 
      resources.ApplyResources(this.checkBoxCiziCislo, "checkBoxCiziCislo");
      this.checkBoxCiziCislo.Name = "checkBoxCiziCislo";
      this.checkBoxCiziCislo.UseVisualStyleBackColor = true;
      // 
      // textBoxCiziCislo
      // 
      resources.ApplyResources(this.textBoxCiziCislo, "textBoxCiziCislo");
      this.textBoxCiziCislo.Name = "textBoxCiziCislo";
      this.textBoxCiziCislo.TextChanged += new System.EventHandler(this.textBoxCiziCislo_TextChanged);
      // 
      // checkBoxEvidencniCislo
      // 
      resources.ApplyResources(this.checkBoxEvidencniCislo, "checkBoxEvidencniCislo");
      this.checkBoxEvidencniCislo.Name = "checkBoxEvidencniCislo";
      this.checkBoxEvidencniCislo.UseVisualStyleBackColor = true;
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
      // btnLoadQI
      // 
      resources.ApplyResources(this.btnLoadQI, "btnLoadQI");
      this.btnLoadQI.Name = "btnLoadQI";
      this.btnLoadQI.UseVisualStyleBackColor = true;
      this.btnLoadQI.Click += new System.EventHandler(this.btnLoadQI_Click);
      // 
      // textBoxEvidencniCislo
      // 
      resources.ApplyResources(this.textBoxEvidencniCislo, "textBoxEvidencniCislo");
      this.textBoxEvidencniCislo.Name = "textBoxEvidencniCislo";
      this.textBoxEvidencniCislo.TextChanged += new System.EventHandler(this.textBoxEvidencniCislo_TextChanged);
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
      // 
      // panelBottom
      // 
      this.panelBottom.BackColor = System.Drawing.Color.Transparent;
      this.panelBottom.Controls.Add(this.btnCancel);
      this.panelBottom.Controls.Add(this.btnOK);
      resources.ApplyResources(this.panelBottom, "panelBottom");
      this.panelBottom.Name = "panelBottom";
      // 
      // SelectDocument
      // 
      this.AcceptButton = this.btnLoadQI;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.panelZaklad);
      this.Controls.Add(this.panelBottom);
      this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SelectActionFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SelectActionFormLocation;
      this.Name = "SelectDocument";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectDocument_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectDocument_FormClosed);
      this.Shown += new System.EventHandler(this.SelectDocument_Shown);
      this.panelZaklad.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panelFiltr.ResumeLayout(false);
      this.panelFiltr.PerformLayout();
      this.panelBottom.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

  }
}
