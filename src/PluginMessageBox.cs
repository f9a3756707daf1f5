/*
 * A resizable message dialog that shows a main message and an optional read-only detail text,
 * which a button expands and collapses. The constructor measures the window frame and the gap
 * below the detail box before any text is set. When the form is shown, its height is fitted to the
 * main text and the detail box is hidden; the detail button then switches between that compact
 * height and an expanded one. Setting non-empty detail text adds the Detail flag, and that flag
 * decides whether the detail button is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QIOutlookAddIn
{
    public class PluginMessageBox : Form
    {
        private PluginMsgBoxButtons fMsgBoxButtons;
        private int nonClientHeight;
        private int detailBottomGap;
        private IContainer components;
        private TextBox textBoxMessage;
        private Button btnOK;
        private Button btnDetail;
        private TextBox textBoxDetailMsg;

        public PluginMessageBox(string mainMessage, string title, string detailMessage = "", PluginMsgBoxButtons msgBoxButtons = PluginMsgBoxButtons.OK)
        {
            InitializeComponent();
            // Centres on the parent when the location loaded from resources is unset or lies off
            // the virtual screen, for example with a negative X.
            if (Location == Point.Empty || Location.X > SystemInformation.VirtualScreen.Width || Location.Y > SystemInformation.VirtualScreen.Height || Location.X < 0 || Location.Y < 0)
                StartPosition = FormStartPosition.CenterParent;

            // Height of the title bar and borders, added back whenever a client height becomes a
            // window height.
            nonClientHeight = Height - ClientSize.Height;
            // Distance from the bottom of the detail box to the bottom of the window, taken from
            // the designer layout and reused when the box is expanded.
            detailBottomGap = Height - (textBoxDetailMsg.Top + textBoxDetailMsg.Height);

            fMsgBoxButtons = msgBoxButtons;
            this.mainMessageText = mainMessage;
            this.Text = title;
            this.detailMessageText = detailMessage;
        }

        public string mainMessageText
        {
            get { return textBoxMessage.Text; }
            set
            {
                textBoxMessage.Text = value;
            }
        }

        public string detailMessageText
        {
            get { return textBoxDetailMsg.Text; }
            set
            {
                textBoxDetailMsg.Text = value;
                // This only adds the flag; setting empty text later leaves it set unless
                // msgBoxButtons is assigned again.
                if (value != null && value != "")
                    fMsgBoxButtons |= PluginMsgBoxButtons.Detail;
            }
        }

        public string title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public PluginMsgBoxButtons msgBoxButtons
        {
            get { return fMsgBoxButtons; }
            set { fMsgBoxButtons = value; }
        }

        private int GetTextHeight(TextBox tBox)
        {
            // Measures the wrapped text at the box's current client width, so the height returned
            // is what the text needs without scrolling.
            return TextRenderer.MeasureText(tBox.Text, tBox.Font, tBox.ClientSize, TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak).Height;
        }

        private void PluginMessageBox_Shown(object sender, System.EventArgs e)
        {
            textBoxMessage.Height = GetTextHeight(textBoxMessage);
            int yPos = textBoxMessage.Top + textBoxMessage.Height + 8;
            btnOK.Top = yPos;
            btnDetail.Top = yPos;
            // The minimum height ends just below the buttons, plus twice their vertical margin and
            // the frame, and the maximum equals it, so the collapsed dialog can only be resized
            // horizontally.
            this.MinimumSize = new Size(MinimumSize.Width, btnOK.Top + btnOK.Height + btnOK.Margin.Vertical * 2 + nonClientHeight);
            Height = MinimumSize.Height;
            MaximumSize = new Size(Screen.PrimaryScreen.Bounds.Width, Height);
            textBoxDetailMsg.Top = btnOK.Top + btnOK.Height + 14;
            textBoxDetailMsg.Visible = false;
            // Without the Detail flag, the OK button moves to the detail button's place and the
            // detail button is hidden.
            if ((fMsgBoxButtons & PluginMsgBoxButtons.Detail) == 0)
            {
                btnOK.Left = btnDetail.Left;
                btnDetail.Visible = false;
            }
        }

        private void btnDetail_Click(object sender, System.EventArgs e)
        {
            if (!textBoxDetailMsg.Visible)
            {
                MaximizeBox = true;
                // A zero maximum size removes the limit, so the expanded dialog can be resized and
                // maximized.
                MaximumSize = new Size(0, 0);
                // Expanding gives the details box a height of 118 pixels, since Height minus its
                // Top minus detailBottomGap leaves exactly that.
                Height = textBoxDetailMsg.Top + 118 + detailBottomGap;
                textBoxDetailMsg.Height = Height - textBoxDetailMsg.Top - detailBottomGap;
            }
            else
            {
                // Collapsing restores the same compact height that Shown computes and locks the
                // height again.
                Height = btnOK.Top + btnOK.Height + btnOK.Margin.Vertical * 2 + nonClientHeight;
                MaximumSize = new Size(Screen.PrimaryScreen.Bounds.Width, Height);
                MaximizeBox = false;
            }
            textBoxDetailMsg.Visible = !textBoxDetailMsg.Visible;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void PluginMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their positions, sizes and texts from the form's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PluginMessageBox));
            this.textBoxMessage = new TextBox();
            this.btnOK = new Button();
            this.btnDetail = new Button();
            this.textBoxDetailMsg = new TextBox();
            this.SuspendLayout();
            // 
            // textBoxMessage
            // 
            resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
            this.textBoxMessage.BackColor = SystemColors.Control;
            this.textBoxMessage.BorderStyle = BorderStyle.None;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.TabStop = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDetail
            // 
            resources.ApplyResources(this.btnDetail, "btnDetail");
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // textBoxDetailMsg
            // 
            resources.ApplyResources(this.textBoxDetailMsg, "textBoxDetailMsg");
            this.textBoxDetailMsg.BackColor = SystemColors.Control;
            this.textBoxDetailMsg.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxDetailMsg.Name = "textBoxDetailMsg";
            this.textBoxDetailMsg.ReadOnly = true;
            // 
            // PluginMessageBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.textBoxDetailMsg);
            this.Controls.Add(this.btnDetail);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.textBoxMessage);
            this.KeyPreview = true;
            this.Name = "PluginMessageBox";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.PluginMessageBox_Shown);
            this.KeyDown += new KeyEventHandler(this.PluginMessageBox_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
