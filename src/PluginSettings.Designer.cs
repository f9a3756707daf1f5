namespace QIOutlookAddIn
{
    partial class PluginSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSettings));
            this.tabControlKonfigurace = new System.Windows.Forms.TabControl();
            this.tabPageConnProperties = new System.Windows.Forms.TabPage();
            this.checkBoxCurrWinLogin = new System.Windows.Forms.CheckBox();
            this.btnBrowsePlugin = new System.Windows.Forms.Button();
            this.textBoxPluginInstPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.btnBrowseEconnect = new System.Windows.Forms.Button();
            this.textBoxEConnectPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxUserPassword = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxServerPort = new System.Windows.Forms.TextBox();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabTimer = new System.Windows.Forms.TabPage();
            this.cbSyncTasksOn = new System.Windows.Forms.CheckBox();
            this.cbSyncContactsOn = new System.Windows.Forms.CheckBox();
            this.cbSyncCalendarOn = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.checkBoxSyncOnQuit = new System.Windows.Forms.CheckBox();
            this.comboBoxSyncTimerUnit = new System.Windows.Forms.ComboBox();
            this.labelSyncTimerInterval = new System.Windows.Forms.Label();
            this.checkBoxSyncTimerOn = new System.Windows.Forms.CheckBox();
            this.numericUpDownSyncTimerInterval = new System.Windows.Forms.NumericUpDown();
            this.tabPageSyncFolders = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCleanTask = new System.Windows.Forms.Button();
            this.textBoxSelectedTask = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.btnSelectTask = new System.Windows.Forms.Button();
            this.btnCleanContact = new System.Windows.Forms.Button();
            this.textBoxSelectedContact = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnSelectContact = new System.Windows.Forms.Button();
            this.btnCleanCalendar = new System.Windows.Forms.Button();
            this.textBoxSelectedCalendar = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnSelectCalendar = new System.Windows.Forms.Button();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cbPrecheckPerson = new System.Windows.Forms.CheckBox();
            this.cbSaveAttachments = new System.Windows.Forms.CheckBox();
            this.cbSendEmailFormatted = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbDocumentSearchDefaultItem = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbActionSearchDefaultItem = new System.Windows.Forms.ComboBox();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.textBoxLang = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxCurrentEConnectProxyPath = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btnLog = new System.Windows.Forms.Button();
            this.textBoxTempDir = new System.Windows.Forms.TextBox();
            this.labelMarkBottom = new System.Windows.Forms.Label();
            this.textBoxConfigPath = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxCurrentEConnectPath = new System.Windows.Forms.TextBox();
            this.textBoxPluginDestPath = new System.Windows.Forms.TextBox();
            this.textBoxCurrentUser = new System.Windows.Forms.TextBox();
            this.textBoxCurrentProfile = new System.Windows.Forms.TextBox();
            this.textBoxDefaultStore = new System.Windows.Forms.TextBox();
            this.textBoxPluginDate = new System.Windows.Forms.TextBox();
            this.textBoxPluginVersion = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCheckForUpdate = new System.Windows.Forms.Button();
            this.labelChangeCulture = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.toolTipSettings = new System.Windows.Forms.ToolTip(this.components);
            this.tabControlKonfigurace.SuspendLayout();
            this.tabPageConnProperties.SuspendLayout();
            this.tabTimer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncTimerInterval)).BeginInit();
            this.tabPageSyncFolders.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlKonfigurace
            // 
            this.tabControlKonfigurace.Controls.Add(this.tabPageConnProperties);
            this.tabControlKonfigurace.Controls.Add(this.tabTimer);
            this.tabControlKonfigurace.Controls.Add(this.tabPageSyncFolders);
            this.tabControlKonfigurace.Controls.Add(this.tabOptions);
            this.tabControlKonfigurace.Controls.Add(this.tabPageAbout);
            resources.ApplyResources(this.tabControlKonfigurace, "tabControlKonfigurace");
            this.tabControlKonfigurace.Name = "tabControlKonfigurace";
            this.tabControlKonfigurace.SelectedIndex = 0;
            // 
            // tabPageConnProperties
            // 
            this.tabPageConnProperties.Controls.Add(this.checkBoxCurrWinLogin);
            this.tabPageConnProperties.Controls.Add(this.btnBrowsePlugin);
            this.tabPageConnProperties.Controls.Add(this.textBoxPluginInstPath);
            this.tabPageConnProperties.Controls.Add(this.label8);
            this.tabPageConnProperties.Controls.Add(this.btnTestConnection);
            this.tabPageConnProperties.Controls.Add(this.btnBrowseEconnect);
            this.tabPageConnProperties.Controls.Add(this.textBoxEConnectPath);
            this.tabPageConnProperties.Controls.Add(this.label5);
            this.tabPageConnProperties.Controls.Add(this.textBoxUserPassword);
            this.tabPageConnProperties.Controls.Add(this.label4);
            this.tabPageConnProperties.Controls.Add(this.textBoxUserName);
            this.tabPageConnProperties.Controls.Add(this.label3);
            this.tabPageConnProperties.Controls.Add(this.label2);
            this.tabPageConnProperties.Controls.Add(this.textBoxServerPort);
            this.tabPageConnProperties.Controls.Add(this.textBoxServerName);
            this.tabPageConnProperties.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPageConnProperties, "tabPageConnProperties");
            this.tabPageConnProperties.Name = "tabPageConnProperties";
            this.tabPageConnProperties.UseVisualStyleBackColor = true;
            // 
            // checkBoxCurrWinLogin
            // 
            resources.ApplyResources(this.checkBoxCurrWinLogin, "checkBoxCurrWinLogin");
            this.checkBoxCurrWinLogin.Name = "checkBoxCurrWinLogin";
            this.checkBoxCurrWinLogin.UseVisualStyleBackColor = true;
            this.checkBoxCurrWinLogin.CheckedChanged += new System.EventHandler(this.checkBoxCurrWinLogin_CheckedChanged);
            // 
            // btnBrowsePlugin
            // 
            resources.ApplyResources(this.btnBrowsePlugin, "btnBrowsePlugin");
            this.btnBrowsePlugin.Name = "btnBrowsePlugin";
            this.btnBrowsePlugin.UseVisualStyleBackColor = true;
            this.btnBrowsePlugin.Click += new System.EventHandler(this.btnBrowsePlugin_Click);
            // 
            // textBoxPluginInstPath
            // 
            resources.ApplyResources(this.textBoxPluginInstPath, "textBoxPluginInstPath");
            this.textBoxPluginInstPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxPluginInstPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textBoxPluginInstPath.Name = "textBoxPluginInstPath";
            this.toolTipSettings.SetToolTip(this.textBoxPluginInstPath, resources.GetString("textBoxPluginInstPath.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // btnBrowseEconnect
            // 
            resources.ApplyResources(this.btnBrowseEconnect, "btnBrowseEconnect");
            this.btnBrowseEconnect.Name = "btnBrowseEconnect";
            this.btnBrowseEconnect.UseVisualStyleBackColor = true;
            this.btnBrowseEconnect.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // textBoxEConnectPath
            // 
            resources.ApplyResources(this.textBoxEConnectPath, "textBoxEConnectPath");
            this.textBoxEConnectPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxEConnectPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxEConnectPath.Name = "textBoxEConnectPath";
            this.toolTipSettings.SetToolTip(this.textBoxEConnectPath, resources.GetString("textBoxEConnectPath.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxUserPassword
            // 
            resources.ApplyResources(this.textBoxUserPassword, "textBoxUserPassword");
            this.textBoxUserPassword.Name = "textBoxUserPassword";
            this.textBoxUserPassword.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxServerPort
            // 
            resources.ApplyResources(this.textBoxServerPort, "textBoxServerPort");
            this.textBoxServerPort.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxServerPort.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxServerPort.Name = "textBoxServerPort";
            // 
            // textBoxServerName
            // 
            resources.ApplyResources(this.textBoxServerName, "textBoxServerName");
            this.textBoxServerName.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("textBoxServerName.AutoCompleteCustomSource"),
            resources.GetString("textBoxServerName.AutoCompleteCustomSource1"),
            resources.GetString("textBoxServerName.AutoCompleteCustomSource2")});
            this.textBoxServerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxServerName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxServerName.Name = "textBoxServerName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabTimer
            // 
            this.tabTimer.Controls.Add(this.cbSyncTasksOn);
            this.tabTimer.Controls.Add(this.cbSyncContactsOn);
            this.tabTimer.Controls.Add(this.cbSyncCalendarOn);
            this.tabTimer.Controls.Add(this.label17);
            this.tabTimer.Controls.Add(this.checkBoxSyncOnQuit);
            this.tabTimer.Controls.Add(this.comboBoxSyncTimerUnit);
            this.tabTimer.Controls.Add(this.labelSyncTimerInterval);
            this.tabTimer.Controls.Add(this.checkBoxSyncTimerOn);
            this.tabTimer.Controls.Add(this.numericUpDownSyncTimerInterval);
            resources.ApplyResources(this.tabTimer, "tabTimer");
            this.tabTimer.Name = "tabTimer";
            this.tabTimer.UseVisualStyleBackColor = true;
            // 
            // cbSyncTasksOn
            // 
            resources.ApplyResources(this.cbSyncTasksOn, "cbSyncTasksOn");
            this.cbSyncTasksOn.Name = "cbSyncTasksOn";
            this.cbSyncTasksOn.UseVisualStyleBackColor = true;
            // 
            // cbSyncContactsOn
            // 
            resources.ApplyResources(this.cbSyncContactsOn, "cbSyncContactsOn");
            this.cbSyncContactsOn.Name = "cbSyncContactsOn";
            this.cbSyncContactsOn.UseVisualStyleBackColor = true;
            // 
            // cbSyncCalendarOn
            // 
            resources.ApplyResources(this.cbSyncCalendarOn, "cbSyncCalendarOn");
            this.cbSyncCalendarOn.Name = "cbSyncCalendarOn";
            this.cbSyncCalendarOn.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // checkBoxSyncOnQuit
            // 
            resources.ApplyResources(this.checkBoxSyncOnQuit, "checkBoxSyncOnQuit");
            this.checkBoxSyncOnQuit.Name = "checkBoxSyncOnQuit";
            this.checkBoxSyncOnQuit.UseVisualStyleBackColor = true;
            // 
            // comboBoxSyncTimerUnit
            // 
            this.comboBoxSyncTimerUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncTimerUnit.FormattingEnabled = true;
            this.comboBoxSyncTimerUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSyncTimerUnit.Items"),
            resources.GetString("comboBoxSyncTimerUnit.Items1")});
            resources.ApplyResources(this.comboBoxSyncTimerUnit, "comboBoxSyncTimerUnit");
            this.comboBoxSyncTimerUnit.Name = "comboBoxSyncTimerUnit";
            // 
            // labelSyncTimerInterval
            // 
            resources.ApplyResources(this.labelSyncTimerInterval, "labelSyncTimerInterval");
            this.labelSyncTimerInterval.Name = "labelSyncTimerInterval";
            // 
            // checkBoxSyncTimerOn
            // 
            resources.ApplyResources(this.checkBoxSyncTimerOn, "checkBoxSyncTimerOn");
            this.checkBoxSyncTimerOn.Name = "checkBoxSyncTimerOn";
            this.checkBoxSyncTimerOn.UseVisualStyleBackColor = true;
            this.checkBoxSyncTimerOn.CheckedChanged += new System.EventHandler(this.checkBoxSyncTimerOn_CheckedChanged);
            // 
            // numericUpDownSyncTimerInterval
            // 
            resources.ApplyResources(this.numericUpDownSyncTimerInterval, "numericUpDownSyncTimerInterval");
            this.numericUpDownSyncTimerInterval.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownSyncTimerInterval.Name = "numericUpDownSyncTimerInterval";
            // 
            // tabPageSyncFolders
            // 
            this.tabPageSyncFolders.Controls.Add(this.button1);
            this.tabPageSyncFolders.Controls.Add(this.btnCleanTask);
            this.tabPageSyncFolders.Controls.Add(this.textBoxSelectedTask);
            this.tabPageSyncFolders.Controls.Add(this.label19);
            this.tabPageSyncFolders.Controls.Add(this.btnSelectTask);
            this.tabPageSyncFolders.Controls.Add(this.btnCleanContact);
            this.tabPageSyncFolders.Controls.Add(this.textBoxSelectedContact);
            this.tabPageSyncFolders.Controls.Add(this.label18);
            this.tabPageSyncFolders.Controls.Add(this.btnSelectContact);
            this.tabPageSyncFolders.Controls.Add(this.btnCleanCalendar);
            this.tabPageSyncFolders.Controls.Add(this.textBoxSelectedCalendar);
            this.tabPageSyncFolders.Controls.Add(this.label16);
            this.tabPageSyncFolders.Controls.Add(this.btnSelectCalendar);
            resources.ApplyResources(this.tabPageSyncFolders, "tabPageSyncFolders");
            this.tabPageSyncFolders.Name = "tabPageSyncFolders";
            this.tabPageSyncFolders.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btnCleanTask
            // 
            resources.ApplyResources(this.btnCleanTask, "btnCleanTask");
            this.btnCleanTask.Name = "btnCleanTask";
            this.btnCleanTask.Enabled = false;
            this.btnCleanTask.UseVisualStyleBackColor = true;
            this.btnCleanTask.Click += new System.EventHandler(this.btnCleanTask_Click);
            // 
            // textBoxSelectedTask
            // 
            resources.ApplyResources(this.textBoxSelectedTask, "textBoxSelectedTask");
            this.textBoxSelectedTask.Name = "textBoxSelectedTask";
            this.textBoxSelectedTask.ReadOnly = true;
            this.textBoxSelectedTask.TextChanged += new System.EventHandler(this.textBoxSelectedTask_TextChanged);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // btnSelectTask
            // 
            resources.ApplyResources(this.btnSelectTask, "btnSelectTask");
            this.btnSelectTask.Name = "btnSelectTask";
            this.btnSelectTask.UseVisualStyleBackColor = true;
            this.btnSelectTask.Click += new System.EventHandler(this.btnSelectTask_Click);
            // 
            // btnCleanContact
            // 
            resources.ApplyResources(this.btnCleanContact, "btnCleanContact");
            this.btnCleanContact.Name = "btnCleanContact";
            this.btnCleanContact.Enabled = false;
            this.btnCleanContact.UseVisualStyleBackColor = true;
            this.btnCleanContact.Click += new System.EventHandler(this.btnCleanContact_Click);
            // 
            // textBoxSelectedContact
            // 
            resources.ApplyResources(this.textBoxSelectedContact, "textBoxSelectedContact");
            this.textBoxSelectedContact.Name = "textBoxSelectedContact";
            this.textBoxSelectedContact.ReadOnly = true;
            this.textBoxSelectedContact.TextChanged += new System.EventHandler(this.textBoxSelectedContact_TextChanged);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // btnSelectContact
            // 
            resources.ApplyResources(this.btnSelectContact, "btnSelectContact");
            this.btnSelectContact.Name = "btnSelectContact";
            this.btnSelectContact.UseVisualStyleBackColor = true;
            this.btnSelectContact.Click += new System.EventHandler(this.btnSelectContact_Click);
            // 
            // btnCleanCalendar
            // 
            resources.ApplyResources(this.btnCleanCalendar, "btnCleanCalendar");
            this.btnCleanCalendar.Name = "btnCleanCalendar";
            this.btnCleanCalendar.Enabled = false;
            this.btnCleanCalendar.UseVisualStyleBackColor = true;
            this.btnCleanCalendar.Click += new System.EventHandler(this.btnCleanCalendar_Click);
            // 
            // textBoxSelectedCalendar
            // 
            resources.ApplyResources(this.textBoxSelectedCalendar, "textBoxSelectedCalendar");
            this.textBoxSelectedCalendar.Name = "textBoxSelectedCalendar";
            this.textBoxSelectedCalendar.ReadOnly = true;
            this.textBoxSelectedCalendar.TextChanged += new System.EventHandler(this.textBoxSelectedCalendar_TextChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // btnSelectCalendar
            // 
            resources.ApplyResources(this.btnSelectCalendar, "btnSelectCalendar");
            this.btnSelectCalendar.Name = "btnSelectCalendar";
            this.btnSelectCalendar.UseVisualStyleBackColor = true;
            this.btnSelectCalendar.Click += new System.EventHandler(this.btnSelectCalendar_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabOptions, "tabOptions");
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cbPrecheckPerson);
            this.tabPage1.Controls.Add(this.cbSaveAttachments);
            this.tabPage1.Controls.Add(this.cbSendEmailFormatted);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Controls.Add(this.cbDocumentSearchDefaultItem);
            this.tabPage1.Controls.Add(this.label24);
            this.tabPage1.Controls.Add(this.cbActionSearchDefaultItem);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cbPrecheckPerson
            // 
            resources.ApplyResources(this.cbPrecheckPerson, "cbPrecheckPerson");
            this.cbPrecheckPerson.Name = "cbPrecheckPerson";
            this.cbPrecheckPerson.UseVisualStyleBackColor = true;
            // 
            // cbSaveAttachments
            // 
            resources.ApplyResources(this.cbSaveAttachments, "cbSaveAttachments");
            this.cbSaveAttachments.Name = "cbSaveAttachments";
            this.cbSaveAttachments.UseVisualStyleBackColor = true;
            // 
            // cbSendEmailFormatted
            // 
            resources.ApplyResources(this.cbSendEmailFormatted, "cbSendEmailFormatted");
            this.cbSendEmailFormatted.Name = "cbSendEmailFormatted";
            this.cbSendEmailFormatted.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cbDocumentSearchDefaultItem
            // 
            this.cbDocumentSearchDefaultItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocumentSearchDefaultItem.FormattingEnabled = true;
            this.cbDocumentSearchDefaultItem.Items.AddRange(new object[] {
            resources.GetString("cbDocumentSearchDefaultItem.Items"),
            resources.GetString("cbDocumentSearchDefaultItem.Items1"),
            resources.GetString("cbDocumentSearchDefaultItem.Items2"),
            resources.GetString("cbDocumentSearchDefaultItem.Items3")});
            resources.ApplyResources(this.cbDocumentSearchDefaultItem, "cbDocumentSearchDefaultItem");
            this.cbDocumentSearchDefaultItem.Name = "cbDocumentSearchDefaultItem";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // cbActionSearchDefaultItem
            // 
            this.cbActionSearchDefaultItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActionSearchDefaultItem.FormattingEnabled = true;
            this.cbActionSearchDefaultItem.Items.AddRange(new object[] {
            resources.GetString("cbActionSearchDefaultItem.Items"),
            resources.GetString("cbActionSearchDefaultItem.Items1")});
            resources.ApplyResources(this.cbActionSearchDefaultItem, "cbActionSearchDefaultItem");
            this.cbActionSearchDefaultItem.Name = "cbActionSearchDefaultItem";
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.textBoxLang);
            this.tabPageAbout.Controls.Add(this.label15);
            this.tabPageAbout.Controls.Add(this.textBoxCurrentEConnectProxyPath);
            this.tabPageAbout.Controls.Add(this.label20);
            this.tabPageAbout.Controls.Add(this.btnLog);
            this.tabPageAbout.Controls.Add(this.textBoxTempDir);
            this.tabPageAbout.Controls.Add(this.labelMarkBottom);
            this.tabPageAbout.Controls.Add(this.textBoxConfigPath);
            this.tabPageAbout.Controls.Add(this.label13);
            this.tabPageAbout.Controls.Add(this.textBoxCurrentEConnectPath);
            this.tabPageAbout.Controls.Add(this.textBoxPluginDestPath);
            this.tabPageAbout.Controls.Add(this.textBoxCurrentUser);
            this.tabPageAbout.Controls.Add(this.textBoxCurrentProfile);
            this.tabPageAbout.Controls.Add(this.textBoxDefaultStore);
            this.tabPageAbout.Controls.Add(this.textBoxPluginDate);
            this.tabPageAbout.Controls.Add(this.textBoxPluginVersion);
            this.tabPageAbout.Controls.Add(this.label6);
            this.tabPageAbout.Controls.Add(this.label14);
            this.tabPageAbout.Controls.Add(this.label12);
            this.tabPageAbout.Controls.Add(this.label11);
            this.tabPageAbout.Controls.Add(this.label10);
            this.tabPageAbout.Controls.Add(this.label9);
            this.tabPageAbout.Controls.Add(this.label7);
            resources.ApplyResources(this.tabPageAbout, "tabPageAbout");
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // textBoxLang
            // 
            resources.ApplyResources(this.textBoxLang, "textBoxLang");
            this.textBoxLang.Name = "textBoxLang";
            this.textBoxLang.ReadOnly = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // textBoxCurrentEConnectProxyPath
            // 
            resources.ApplyResources(this.textBoxCurrentEConnectProxyPath, "textBoxCurrentEConnectProxyPath");
            this.textBoxCurrentEConnectProxyPath.Name = "textBoxCurrentEConnectProxyPath";
            this.textBoxCurrentEConnectProxyPath.ReadOnly = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // btnLog
            // 
            resources.ApplyResources(this.btnLog, "btnLog");
            this.btnLog.Name = "btnLog";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // textBoxTempDir
            // 
            resources.ApplyResources(this.textBoxTempDir, "textBoxTempDir");
            this.textBoxTempDir.Name = "textBoxTempDir";
            this.textBoxTempDir.ReadOnly = true;
            // 
            // labelMarkBottom
            // 
            resources.ApplyResources(this.labelMarkBottom, "labelMarkBottom");
            this.labelMarkBottom.Name = "labelMarkBottom";
            // 
            // textBoxConfigPath
            // 
            resources.ApplyResources(this.textBoxConfigPath, "textBoxConfigPath");
            this.textBoxConfigPath.Name = "textBoxConfigPath";
            this.textBoxConfigPath.ReadOnly = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // textBoxCurrentEConnectPath
            // 
            resources.ApplyResources(this.textBoxCurrentEConnectPath, "textBoxCurrentEConnectPath");
            this.textBoxCurrentEConnectPath.Name = "textBoxCurrentEConnectPath";
            this.textBoxCurrentEConnectPath.ReadOnly = true;
            // 
            // textBoxPluginDestPath
            // 
            resources.ApplyResources(this.textBoxPluginDestPath, "textBoxPluginDestPath");
            this.textBoxPluginDestPath.Name = "textBoxPluginDestPath";
            this.textBoxPluginDestPath.ReadOnly = true;
            // 
            // textBoxCurrentUser
            // 
            resources.ApplyResources(this.textBoxCurrentUser, "textBoxCurrentUser");
            this.textBoxCurrentUser.Name = "textBoxCurrentUser";
            this.textBoxCurrentUser.ReadOnly = true;
            // 
            // textBoxCurrentProfile
            // 
            resources.ApplyResources(this.textBoxCurrentProfile, "textBoxCurrentProfile");
            this.textBoxCurrentProfile.Name = "textBoxCurrentProfile";
            this.textBoxCurrentProfile.ReadOnly = true;
            // 
            // textBoxDefaultStore
            // 
            resources.ApplyResources(this.textBoxDefaultStore, "textBoxDefaultStore");
            this.textBoxDefaultStore.Name = "textBoxDefaultStore";
            this.textBoxDefaultStore.ReadOnly = true;
            // 
            // textBoxPluginDate
            // 
            resources.ApplyResources(this.textBoxPluginDate, "textBoxPluginDate");
            this.textBoxPluginDate.Name = "textBoxPluginDate";
            this.textBoxPluginDate.ReadOnly = true;
            // 
            // textBoxPluginVersion
            // 
            resources.ApplyResources(this.textBoxPluginVersion, "textBoxPluginVersion");
            this.textBoxPluginVersion.Name = "textBoxPluginVersion";
            this.textBoxPluginVersion.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCheckForUpdate
            // 
            resources.ApplyResources(this.btnCheckForUpdate, "btnCheckForUpdate");
            this.btnCheckForUpdate.Name = "btnCheckForUpdate";
            this.btnCheckForUpdate.UseVisualStyleBackColor = true;
            this.btnCheckForUpdate.Click += new System.EventHandler(this.btnCheckForUpdate_Click);
            // 
            // labelChangeCulture
            // 
            resources.ApplyResources(this.labelChangeCulture, "labelChangeCulture");
            this.labelChangeCulture.Cursor = System.Windows.Forms.Cursors.Help;
            this.labelChangeCulture.Name = "labelChangeCulture";
            this.labelChangeCulture.Click += new System.EventHandler(this.labelChangeCulture_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.btnHelp);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Controls.Add(this.btnCheckForUpdate);
            this.panelBottom.Controls.Add(this.labelChangeCulture);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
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
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PluginSettings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControlKonfigurace);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "PluginSettingsFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.PluginSettingsFormLocation;
            this.Name = "PluginSettings";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PluginSettings_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PluginSettings_FormClosed);
            this.Shown += new System.EventHandler(this.PluginSettings_Shown);
            this.tabControlKonfigurace.ResumeLayout(false);
            this.tabPageConnProperties.ResumeLayout(false);
            this.tabPageConnProperties.PerformLayout();
            this.tabTimer.ResumeLayout(false);
            this.tabTimer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSyncTimerInterval)).EndInit();
            this.tabPageSyncFolders.ResumeLayout(false);
            this.tabPageSyncFolders.PerformLayout();
            this.tabOptions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControlKonfigurace;
        private System.Windows.Forms.TabPage tabPageConnProperties;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxServerName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxServerPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox textBoxEConnectPath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnBrowseEconnect;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.ToolTip toolTipSettings;
        private System.Windows.Forms.TabPage tabTimer;
        private System.Windows.Forms.CheckBox checkBoxSyncTimerOn;
        private System.Windows.Forms.Label labelSyncTimerInterval;
        private System.Windows.Forms.TextBox textBoxUserPassword;
        private System.Windows.Forms.ComboBox comboBoxSyncTimerUnit;
        private System.Windows.Forms.CheckBox checkBoxSyncOnQuit;
        private System.Windows.Forms.NumericUpDown numericUpDownSyncTimerInterval;
        private System.Windows.Forms.Button btnBrowsePlugin;
        private System.Windows.Forms.TextBox textBoxPluginInstPath;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage tabPageAbout;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelChangeCulture;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnCheckForUpdate;
        private System.Windows.Forms.TextBox textBoxPluginVersion;
        private System.Windows.Forms.TextBox textBoxCurrentEConnectPath;
        private System.Windows.Forms.TextBox textBoxPluginDestPath;
        private System.Windows.Forms.TextBox textBoxCurrentUser;
        private System.Windows.Forms.TextBox textBoxCurrentProfile;
        private System.Windows.Forms.TextBox textBoxDefaultStore;
        private System.Windows.Forms.TextBox textBoxPluginDate;
        private System.Windows.Forms.TextBox textBoxConfigPath;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.CheckBox checkBoxCurrWinLogin;
        private System.Windows.Forms.TextBox textBoxTempDir;
        private System.Windows.Forms.Label labelMarkBottom;
        private System.Windows.Forms.Button btnLog;
        private System.Windows.Forms.TabPage tabPageSyncFolders;
        private System.Windows.Forms.TextBox textBoxSelectedCalendar;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnSelectCalendar;
        private System.Windows.Forms.Button btnCleanCalendar;
        private System.Windows.Forms.CheckBox cbSyncTasksOn;
        private System.Windows.Forms.CheckBox cbSyncContactsOn;
        private System.Windows.Forms.CheckBox cbSyncCalendarOn;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnCleanTask;
        private System.Windows.Forms.TextBox textBoxSelectedTask;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnSelectTask;
        private System.Windows.Forms.Button btnCleanContact;
        private System.Windows.Forms.TextBox textBoxSelectedContact;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btnSelectContact;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabPage tabOptions;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cbDocumentSearchDefaultItem;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cbActionSearchDefaultItem;
        private System.Windows.Forms.CheckBox cbSendEmailFormatted;
        private System.Windows.Forms.CheckBox cbSaveAttachments;
        private System.Windows.Forms.TextBox textBoxCurrentEConnectProxyPath;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox cbPrecheckPerson;
        private System.Windows.Forms.TextBox textBoxLang;
        private System.Windows.Forms.Label label15;
    }
}
