using System;
using System.Drawing;
using System.Windows.Forms;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Topmost progress window that hides instead of closing, so one instance can be shown, updated
    /// and reused; an optional progress bar, right-aligned note and cancel button stack below the
    /// message.
    /// </summary>
    class InfoBox : Form
    {
        Label labelInfo;
        Label labelRightInfo;
        ProgressBar progressBar;
        Button btnCancel;
        bool cancelled;

        public InfoBox(string msg)
        {
            TopMost = true;
            FormClosing += FormInfoMess_FormClosing;
            this.Text = "QI Outlook plugin";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            labelInfo = new System.Windows.Forms.Label();
            labelInfo.Location = new Point(10, 10);
            labelInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(labelInfo);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AutoSize = true;

            // progressbar
            progressBar = new ProgressBar();
            progressBar.Visible = false;
            progressBar.Style = ProgressBarStyle.Continuous;
            Controls.Add(progressBar);

            // right info - pod progressbarem
            labelRightInfo = new System.Windows.Forms.Label();
            labelRightInfo.Visible = false;
            labelRightInfo.TextAlign = ContentAlignment.MiddleRight;
            this.Controls.Add(labelRightInfo);

            // cancel button
            btnCancel = new System.Windows.Forms.Button();
            btnCancel.Visible = false;
            btnCancel.Text = ThisAddIn.oPlugin.rs.GetString("strCancel");
            btnCancel.Click += BtnCancel_Click;
            this.Controls.Add(btnCancel);

            cancelled = false;
            Message = msg;
        }

        public string Message
        {
            get { return labelInfo.Text; }
            set
            {
                // The new size is derived from the size the new text needs, so a longer or
                // multi-line message grows the box.
                labelInfo.Text = value;
                // --- 1. Výpočet optimalizované velikosti ---
                Size newSize = labelInfo.GetPreferredSize(Size.Empty) + new Size(20, 20);

                // Aplikace minimální a maximální velikosti
                if (newSize.Height < 40) newSize.Height = 40;
                // Example: a 150 x 15 label gives 170 x 35, raised to 300 x 40, and the label then
                // becomes 280 x 20.
                if (newSize.Width < 300) newSize.Width = 300;

                // Omezení na rozměry primární obrazovky (se šířkou/výškou pro rezervu)
                if (newSize.Height > Screen.PrimaryScreen.Bounds.Height)
                    newSize.Height = Screen.PrimaryScreen.Bounds.Height - 100;
                // The 100 px reduction applies only once a dimension exceeds the primary screen.
                if (newSize.Width > Screen.PrimaryScreen.Bounds.Width)
                    newSize.Width = Screen.PrimaryScreen.Bounds.Width - 100;

                // Nastavení velikosti labelInfo pro text (včetně 10px odsazení)
                labelInfo.AutoSize = false;
                labelInfo.Width = newSize.Width - 20;
                labelInfo.Height = newSize.Height - 20;

                // Přičtení výšky doplňujících prvků
                if (progressBar.Visible)
                    newSize.Height += progressBar.Height + 10;
                // The 10 and 5 px gaps here match those in Progress, RightMessage and
                // ShowCancelButton, so change them together.
                if (labelRightInfo.Visible)
                    newSize.Height += labelRightInfo.Height + 5;
                if (btnCancel.Visible)
                    newSize.Height += btnCancel.Height + 5;

                // Nastavení finální velikosti formuláře
                this.ClientSize = newSize;

                // Show makes the window visible on first use; Refresh paints at once instead of
                // waiting for the message loop. A hidden box starts a new operation, not cancelled.
                if (!Visible) cancelled = false;
                this.Show();
                labelInfo.Refresh();

                // --- 2. Aktualizace pozic ovládacích prvků ---

                // progressBar: pod labelInfo
                progressBar.Location = new Point(labelInfo.Left, labelInfo.Top + labelInfo.Height + 10);
                progressBar.Width = labelInfo.Width;

                // labelRightInfo: pod progressBar
                labelRightInfo.Location = new Point(labelInfo.Left, progressBar.Top + progressBar.Height + 5);
                labelRightInfo.Width = labelInfo.Width;

                // btnCancel: vycentrování vodorovně, pod nejspodnější položkou
                btnCancel.Location = new Point(
                    (this.ClientSize.Width - btnCancel.Width) / 2,
                    progressBar.Top + progressBar.Height + 5 + (labelRightInfo.Visible ? labelRightInfo.Height + 5 : 0)
                );

                this.Refresh(); // Finální překreslení celého formuláře a jeho prvků
            }
        }

        public int Progress
        {
            get { return progressBar.Value; }
            set
            {
                // Values outside Minimum..Maximum are ignored, since ProgressBar.Value throws for
                // them.
                if (value >= progressBar.Minimum && value <= progressBar.Maximum)
                {
                    progressBar.Value = value;
                    // The first accepted value reveals the bar and grows the form by its height
                    // plus the 10 px gap.
                    if (!progressBar.Visible)
                    {
                        // Zobrazit progressBar
                        Height += progressBar.Height + 10;
                        progressBar.Location = new Point(labelInfo.Left, labelInfo.Top + labelInfo.Height + 10);
                        progressBar.Visible = true;

                        // Aktualizovat pozice RightMessage a btnCancel, pokud jsou viditelné
                        if (labelRightInfo.Visible)
                        {
                            labelRightInfo.Location = new Point(labelInfo.Left, progressBar.Top + progressBar.Height + 5);
                        }
                        if (btnCancel.Visible)
                        {
                            btnCancel.Location = new Point(
                                (this.ClientSize.Width - btnCancel.Width) / 2,  // vodorovně uprostřed
                                progressBar.Top + progressBar.Height + 5 + (labelRightInfo.Visible ? labelRightInfo.Height + 5 : 0)  // pod progressBarem nebo RightMessage
                            );
                        }
                        this.Refresh();
                    }
                    else
                        this.Refresh();
                }
            }
        }

        public string RightMessage
        {
            get { return labelRightInfo.Text; }
            set
            {
                labelRightInfo.Text = value;
                // The right note is revealed only once the progress bar is visible; before that
                // the text is stored but stays hidden.
                if (progressBar.Visible && !labelRightInfo.Visible)
                {
                    Height += labelRightInfo.Height + 5;
                    labelRightInfo.Location = new Point(labelInfo.Left, progressBar.Top + progressBar.Height + 5);
                    labelRightInfo.Visible = true;

                    // Aktualizovat pozici btnCancel, pokud je viditelný
                    if (btnCancel.Visible)
                    {
                        btnCancel.Location = new Point(
                            (this.ClientSize.Width - btnCancel.Width) / 2,  // vodorovně uprostřed
                            progressBar.Top + progressBar.Height + 5 + (labelRightInfo.Visible ? labelRightInfo.Height + 5 : 0)  // pod progressBarem nebo RightMessage
                        );
                    }
                    this.Refresh();
                }
                else
                    labelRightInfo.Refresh();
            }
        }

        public bool ShowCancelButton
        {
            get { return btnCancel.Visible; }
            set
            {
                // Setting the current value again only repaints the button.
                if (value != btnCancel.Visible)
                {
                    if (value)
                    {
                        // Zobrazit btnCancel
                        btnCancel.Location = new Point(
                            (this.ClientSize.Width - btnCancel.Width) / 2,  // vodorovně uprostřed
                            progressBar.Top + progressBar.Height + 5 + (labelRightInfo.Visible ? labelRightInfo.Height + 5 : 0)  // pod progressBarem nebo RightMessage
                        );
                    }
                    // The form grows or shrinks by the button height plus its 5 px gap.
                    Height = Height + (value ? 1 : -1) * (btnCancel.Height + 5);
                    btnCancel.Visible = value;
                    this.Refresh();
                }
                else
                    btnCancel.Refresh();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Clicking only sets the flag, and running work sees it only by reading Cancelled;
            // the next message to the hidden box clears it again.
            cancelled = true;
        }

        public bool Cancelled
        {
            get { return cancelled; }
        }

        /// <summary>
        /// Closing by the title bar button is cancelled and the form hidden, keeping the instance
        /// and its Cancelled state usable. Other closes (application exit, shutdown) go through.
        /// </summary>
        private void FormInfoMess_FormClosing(object sender, FormClosingEventArgs e)
        {
            // zrušení ukončování (křížkem)
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            ((Form)sender).Hide();
        }
    }
}
