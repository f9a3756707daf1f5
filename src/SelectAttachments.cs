using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Lets the user tick which regular attachments of a mail go to QI. Indices are 1-based, as in
    /// MailItem.Attachments.
    /// </summary>
    public class SelectAttachments : Form
    {
        private Attachments oAttachments;
        private CheckedListBox listAttachments;

        public SelectAttachments(Attachments attachments)
        {
            oAttachments = attachments;
            Text = "QI Outlook plugin";
            ClientSize = new Size(360, 240);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            listAttachments = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            Panel panelBottom = new Panel { Dock = DockStyle.Bottom, Size = new Size(360, 40) };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 25), Location = new Point(180, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            Button btnCancel = new Button { Text = ThisAddIn.oPlugin.rs.GetString("strCancel"), DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Location = new Point(270, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            panelBottom.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(listAttachments);
            Controls.Add(panelBottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// A regular attachment is sent by value or embedded, is not hidden and is not an inline
        /// picture that the HTML body refers to by its content ID.
        /// </summary>
        public static bool IsRegularAttachment(Attachment oAttachment, MailItem oMail)
        {
            PropertyAccessor Props = oAttachment.PropertyAccessor;
            // Either property may be missing on a plain attached file; reading it then throws.
            string sContentID = "";
            long attachmentFlags = 0;
            try { sContentID = (string)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001E"); } catch { }
            try { attachmentFlags = (long)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37140003"); } catch { }
            return (oAttachment.Type == OlAttachmentType.olByValue || oAttachment.Type == OlAttachmentType.olEmbeddeditem) && ((attachmentFlags & 0x00000004) == 0)
                && (string.IsNullOrEmpty(sContentID) || string.IsNullOrEmpty(oMail.HTMLBody) || !oMail.HTMLBody.Contains(sContentID));
        }

        /// <summary>
        /// Lists the regular attachments; "*" ticks them all, otherwise the ';'-separated indices.
        /// </summary>
        public void SetAttachmentsList(string sSelection, MailItem oMail)
        {
            listAttachments.Items.Clear();
            for (int i = 1; i <= oAttachments.Count; i++)
            {
                Attachment oAttachment = oAttachments[i];
                if (IsRegularAttachment(oAttachment, oMail))
                    listAttachments.Items.Add(new AttachItem { displayName = oAttachment.FileName, index = i, attachment = oAttachment },
                        sSelection == "*" || (";" + sSelection + ";").Contains(";" + i + ";"));
            }
        }

        public string SelectedAttachments
        {
            get
            {
                List<string> names = new List<string>();
                foreach (AttachItem item in listAttachments.CheckedItems)
                    names.Add(item.displayName);
                return string.Join("; ", names);
            }
        }

        /// <summary>
        /// The ticked indices joined by ';' (bAll: every listed one); "" when none is listed.
        /// </summary>
        public string GetAttachmentsListStr(bool bAll)
        {
            List<string> indices = new List<string>();
            foreach (AttachItem item in bAll ? (System.Collections.IEnumerable)listAttachments.Items : listAttachments.CheckedItems)
                indices.Add(item.index.ToString());
            return string.Join(";", indices);
        }
    }
}
