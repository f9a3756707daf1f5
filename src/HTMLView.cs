/*
 * Read-only text window that Escape closes. KeyDown is wired on both the form and its rich text
 * box, so Escape works whichever has focus.
 */
using System.Windows.Forms;

namespace QIOutlookAddIn
{
    public partial class HTMLView : System.Windows.Forms.Form
    {
        public HTMLView()
        {
            InitializeComponent();
            // Centers on the parent when the location is unset or off the virtual screen, e.g. X =
            // -20.
            if (this.Location == System.Drawing.Point.Empty || (this.Location.X > SystemInformation.VirtualScreen.Width) || (this.Location.Y > SystemInformation.VirtualScreen.Height) || (this.Location.X < 0) || (this.Location.Y < 0))
            {
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            }
        }

        private void HTMLView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
