/*
 * Shows a dialog that lists, for each Outlook store, the top-level folders whose default message
 * class matches the class given to the constructor, along with each such folder's direct
 * subfolders. The chosen folder's name and EntryID are returned through two public fields. The
 * constructor sets up the icons and the title, Load fills the tree from the MAPI namespace, and
 * the click, arrow-key, Enter and double-click handlers copy a folder node's Text and Tag into
 * those fields. Store nodes carry no Tag, so every handler refuses them. The window size is
 * restored on Shown and written back to settings on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public class SelectFolder : Form
    {
        /// <summary>
        /// Message class such as IPM.Appointment, which Load compares exactly against each folder's
        /// DefaultMessageClass.
        /// </summary>
        private string TargetFolderClass;
        public string SelectedFolder;
        /// <summary>
        /// Both outputs start empty in the constructor. A caller that sets SelectedFolderEntryId
        /// before the form loads gets that folder bolded and selected by Load.
        /// </summary>
        public string SelectedFolderEntryId;

        private IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Button btnCancel;
        private Button btnOK;
        private TreeView treeViewCalendars;
        private Label label1;

        public SelectFolder(string TargetFolderClass)
        {
            SelectedFolder = "";
            SelectedFolderEntryId = "";

            InitializeComponent();

            // An unset location, or one outside the virtual desktop's width and height, falls back
            // to centring on the parent. For example, X of -50 or Y beyond the virtual height
            // triggers it.
            if (Location == Point.Empty ||
                Location.X < 0 || Location.X > SystemInformation.VirtualScreen.Width ||
                Location.Y < 0 || Location.Y > SystemInformation.VirtualScreen.Height )
            {
                StartPosition = FormStartPosition.CenterParent;
            }

            this.TargetFolderClass = TargetFolderClass;


            // create images
            ImageList myImageList = new ImageList();
            // Index 0 is the store icon. The switch adds index 1, which Load gives to every folder
            // node.
            myImageList.Images.Add(Properties.Resources.stock_folder);

            //Adjust heading according to context (calendar, contact, task)
            switch (TargetFolderClass)
            {
                // Each of the three known classes adds the same folder icon and sets a localised
                // title from the add-in's resource strings; any other class keeps the designer
                // title.
                case "IPM.Appointment":
                    myImageList.Images.Add(Properties.Resources.calendar);
                    this.Text = ThisAddIn.oPlugin.rs.GetString("strSelectCalendarFolder");
                    break;
                case "IPM.Contact":
                    myImageList.Images.Add(Properties.Resources.calendar);
                    this.Text = ThisAddIn.oPlugin.rs.GetString("strSelectContactsFolder");
                    break;
                case "IPM.Task":
                    myImageList.Images.Add(Properties.Resources.calendar);
                    this.Text = ThisAddIn.oPlugin.rs.GetString("strSelectTasksFolder");
                    break;
            }

            treeViewCalendars.ImageList = myImageList;
        }


        private void SelectFolder_Load(object sender, EventArgs e)
        {
            try
            {
                // Outlook's store and folder collections are 1-based, so every loop below runs
                // from 1 to Count inclusive.
                Outlook.NameSpace mapiNamespace = ThisAddIn.oPlugin.oOutlook.GetNamespace("MAPI");

                List<Outlook.MAPIFolder> oFullFolders = new List<Outlook.MAPIFolder>();
                Outlook.MAPIFolder oChildFolder;
                TreeNode tvNodeToSelect = null;

                // iterate over every profile in Outlook
                for (int i = 1; i <= mapiNamespace.Folders.Count; i++)
                {

                    // One node per store, with the store icon. It is only added to the tree if at
                    // least one matching folder ends up under it.
                    TreeNode newNode = new TreeNode(mapiNamespace.Folders[i].Name);
                    newNode.ImageIndex = 0;
                    newNode.SelectedImageIndex = 0;

                    // iterate over each default folder
                    for (int j = 1; j <= mapiNamespace.Folders[i].Folders.Count; j++)
                    {
                        oChildFolder = mapiNamespace.Folders[i].Folders[j];
                        // Only a store's top-level folders are tested. Their subfolders below are
                        // added without a class check, and only one level deep.
                        if (oChildFolder.DefaultMessageClass == TargetFolderClass)
                        {
                            // the folder has the correct default message type
                            oFullFolders.Add(oChildFolder);

                            // add the folder to the tree view for selection
                            TreeNode newSubNode = new TreeNode(oChildFolder.Name);
                            newSubNode.ImageIndex = 1;
                            newSubNode.SelectedImageIndex = 1;

                            // The node whose EntryID equals the preset one is bolded and
                            // remembered, so it can be selected once the whole tree is built.
                            if (oChildFolder.EntryID == SelectedFolderEntryId)
                            {
                                // select this node
                                newSubNode.NodeFont = new Font(treeViewCalendars.Font, FontStyle.Bold);
                                tvNodeToSelect = newSubNode;
                            }

                            // Only folder nodes carry an EntryID in Tag. Store nodes keep a null
                            // Tag, which the click handler uses to keep OK disabled for them and
                            // the double-click and Enter handlers to ignore them.
                            newSubNode.Tag = oChildFolder.EntryID;

                            // iterate over each sub-folder of the default folder
                            for (int k = 1; k <= oChildFolder.Folders.Count; k++)
                            {
                                oFullFolders.Add(oChildFolder.Folders[k]);

                                // add the folder to the tree view for selection
                                TreeNode newSubSubNode = new TreeNode(oChildFolder.Folders[k].Name);
                                newSubSubNode.ImageIndex = 1;
                                newSubSubNode.SelectedImageIndex = 1;

                                if (oChildFolder.Folders[k].EntryID == SelectedFolderEntryId)
                                {
                                    // mark this node and select it, so Enter and double-click keep
                                    // the saved subfolder
                                    newSubSubNode.NodeFont = new Font(treeViewCalendars.Font, FontStyle.Bold);
                                    tvNodeToSelect = newSubSubNode;
                                }

                                newSubSubNode.Tag = oChildFolder.Folders[k].EntryID;

                                newSubNode.Nodes.Add(newSubSubNode);
                            }


                            newNode.Nodes.Add(newSubNode);
                        }

                    }

                    // Stores with no matching folder are left out of the tree entirely.
                    if (newNode.Nodes.Count > 0)
                        treeViewCalendars.Nodes.Add(newNode);

                }

                treeViewCalendars.ExpandAll();
                // Stays null when no node matched the preset EntryID, leaving nothing selected.
                treeViewCalendars.SelectedNode = tvNodeToSelect;
            }
            catch (Exception ex)
            {
                // A failure stops the filling and keeps the stores added so far, skipping
                // ExpandAll. The exception is passed to the add-in's handler instead of escaping
                // Load.
                ThisAddIn.DoException(ex, "", false);
            }

        }

        private void SelectFolder_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form from here without setting a result. The Cancel button is also
            // registered as the form's CancelButton.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void treeViewCalendars_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A folder node enables OK and records its name and EntryID. A store node disables OK
            // but leaves the fields holding whatever they held before.
            if (e.Node.Tag != null)
            {
                btnOK.Enabled = true;
                SelectedFolder = e.Node.Text;
                SelectedFolderEntryId = (string)e.Node.Tag;
            }
            else
            {
                // do not allow selection of the top node
                btnOK.Enabled = false;
            }
        }

        private void treeViewCalendars_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter goes to the AcceptButton, not to KeyDown, so a node reached with the arrow
            // keys counts as clicked; otherwise Enter and OK would return the last clicked one.
            if (treeViewCalendars.SelectedNode != null && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown))
                treeViewCalendars_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(treeViewCalendars.SelectedNode, MouseButtons.None, 0, 0, 0));
        }

        private void treeViewCalendars_KeyDown(object sender, KeyEventArgs e)
        {
            // Return on a folder node copies it into the fields, and setting DialogResult closes
            // the dialog with OK. Store nodes and an empty selection are ignored.
            if (e.KeyCode == Keys.Return && ((TreeView)sender).SelectedNode != null && ((TreeView)sender).SelectedNode.Tag != null)
            {
                SelectedFolder = ((TreeView)sender).SelectedNode.Text;
                SelectedFolderEntryId = (string)((TreeView)sender).SelectedNode.Tag;
                DialogResult = DialogResult.OK;
            }
        }

        private void treeViewCalendars_DoubleClick(object sender, EventArgs e)
        {
            // Acts on SelectedNode rather than on the point clicked, and applies the same
            // folder-only rule as the Enter handler.
            if (sender is TreeView && ((TreeView)sender).SelectedNode != null && ((TreeView)sender).SelectedNode.Tag != null)
            {
                SelectedFolder = ((TreeView)sender).SelectedNode.Text;
                SelectedFolderEntryId = (string)((TreeView)sender).SelectedNode.Tag;
                DialogResult = DialogResult.OK;
            }
        }

        private void SelectFolder_Shown(object sender, EventArgs e)
        {
            try
            {
                // An empty stored size means none was saved yet, so the designer size stays. Any
                // settings error is swallowed.
                if (Properties.Settings.Default.SelectFolderFormSize != System.Drawing.Size.Empty)
                    Size = Properties.Settings.Default.SelectFolderFormSize;
            }
            catch
            {
            }
        }

        private void SelectFolder_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Keeps the current size in the settings object for the next Shown. Errors are
                // ignored so that closing always completes.
                Properties.Settings.Default.SelectFolderFormSize = Size;
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with layout suspended, taking text, sizes and positions from the
        /// form's resources. OK and Cancel carry DialogResult values and are the Accept and Cancel
        /// buttons, so either one closes the dialog with its result.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectFolder));
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.treeViewCalendars = new TreeView();
            this.panel3 = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeViewCalendars);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // treeViewCalendars
            // 
            this.treeViewCalendars.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.treeViewCalendars, "treeViewCalendars");
            this.treeViewCalendars.Name = "treeViewCalendars";
            this.treeViewCalendars.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeViewCalendars_NodeMouseClick);
            this.treeViewCalendars.KeyUp += new KeyEventHandler(this.treeViewCalendars_KeyUp);
            this.treeViewCalendars.DoubleClick += new EventHandler(this.treeViewCalendars_DoubleClick);
            this.treeViewCalendars.KeyDown += new KeyEventHandler(this.treeViewCalendars_KeyDown);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // SelectFolder
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SelectFolder";
            this.FormClosed += new FormClosedEventHandler(this.SelectFolder_FormClosed);
            this.Load += new EventHandler(this.SelectFolder_Load);
            this.Shown += new EventHandler(this.SelectFolder_Shown);
            this.KeyDown += new KeyEventHandler(this.SelectFolder_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
