// Stand-in for the Outlook host program: draws a window's custom ribbon, one row per tab
// (its groups' buttons and toggle buttons), and redraws it whenever the callbacks are asked again.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OutlookHost
{
    public sealed class RibbonStrip : Panel
    {
        private readonly Dictionary<RibbonElement, ButtonBase> buttons = new Dictionary<RibbonElement, ButtonBase>();
        private readonly Dictionary<RibbonElement, Control> tabs = new Dictionary<RibbonElement, Control>();
        private readonly Dictionary<RibbonElement, Image> shown = new Dictionary<RibbonElement, Image>();
        private readonly ToolTip tips = new ToolTip();

        public RibbonStrip(HostRibbon ribbon)
        {
            Ribbon = ribbon;
            Dock = DockStyle.Top;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Every tab is drawn at once as a stacked row, whereas Outlook shows one tab at a
            // time, chosen by its tab header.
            for (int t = ribbon.Tabs.Count - 1; t >= 0; t--)
            {
                RibbonElement tab = ribbon.Tabs[t];
                FlowLayoutPanel strip = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false, Padding = new Padding(2), BorderStyle = BorderStyle.FixedSingle };
                strip.Controls.Add(new Label { Text = tab.Attr("label") ?? tab.Id, AutoSize = true, Anchor = AnchorStyles.Left, Font = new Font(Font, FontStyle.Bold), ForeColor = Color.DarkBlue });
                foreach (RibbonElement group in tab.Children)
                {
                    strip.Controls.Add(new Label { AutoSize = false, Width = 2, Height = 44, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(6, 3, 6, 3) });
                    foreach (RibbonElement c in group.Children)
                    {
                        ButtonBase b = c.IsToggle ? new CheckBox { Appearance = Appearance.Button, AutoCheck = false } : (ButtonBase)new Button();
                        b.AutoSize = true;
                        b.FlatStyle = FlatStyle.Flat;
                        b.TextImageRelation = c.IsLarge ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                        b.TextAlign = c.IsLarge ? ContentAlignment.BottomCenter : ContentAlignment.MiddleLeft;
                        b.ImageAlign = c.IsLarge ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
                        b.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
                        b.Click += (s, e) => Ribbon.Click(c);
                        buttons[c] = b;
                        strip.Controls.Add(b);
                    }
                }
                tabs[tab] = strip;
                Controls.Add(strip);
            }
            ribbon.Changed += Redraw;
            Redraw();
        }

        public HostRibbon Ribbon { get; }

        /// <summary>Shows what the callbacks last answered.</summary>
        public void Redraw()
        {
            foreach (KeyValuePair<RibbonElement, Control> t in tabs)
                t.Value.Visible = t.Key.Visible;
            foreach (KeyValuePair<RibbonElement, ButtonBase> kv in buttons)
            {
                RibbonElement e = kv.Key;
                ButtonBase b = kv.Value;
                b.Text = e.Label;
                tips.SetToolTip(b, e.Supertip);
                b.Enabled = e.Enabled;
                b.Visible = e.Visible;
                if (b is CheckBox cb) { cb.Checked = e.Pressed; cb.BackColor = e.Pressed ? Color.LightSteelBlue : SystemColors.Control; }
                if (!shown.TryGetValue(e, out Image last) || last != e.Image)
                {
                    shown[e] = e.Image;
                    b.Image = Fit(e.Image, e.IsLarge ? 32 : 16);
                }
            }
        }

        /// <summary>An image larger than the control shows is scaled down (aspect kept).</summary>
        private static Image Fit(Image image, int size)
        {
            if (image == null || (image.Width <= size && image.Height <= size)) return image;
            double f = (double)size / System.Math.Max(image.Width, image.Height);
            return new Bitmap(image, new Size(System.Math.Max(1, (int)(image.Width * f)), System.Math.Max(1, (int)(image.Height * f))));
        }
    }
}
