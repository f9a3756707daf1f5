using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNELIATools
{
    /// <summary>
    /// Turns button images into the IPictureDisp the ribbon callbacks return.
    /// </summary>
    public class ButtonHelper
    {
        /// <summary>
        /// Uses the OLE picture of AxHost where the platform has one; elsewhere (Mono has no
        /// ActiveX) the image is wrapped in a PictureDisp that holds it.
        /// </summary>
        public stdole.IPictureDisp ImageToIPictureDisp(Image image)
        {
            if (image == null)
                return null;
            try
            {
                return PictureConverter.ToPicture(image);
            }
            catch (Exception)
            {
                return new PictureDisp(image);
            }
        }

        private class PictureConverter : AxHost
        {
            private PictureConverter() : base("") { }
            public static stdole.IPictureDisp ToPicture(Image image) { return (stdole.IPictureDisp)GetIPictureDispFromPicture(image); }
        }
    }

    /// <summary>
    /// An IPictureDisp over a managed image; Image gives the picture back to whoever draws it.
    /// </summary>
    public class PictureDisp : stdole.IPictureDisp
    {
        public PictureDisp(Image image) { Image = image; }
        public Image Image { get; }
        public int Handle { get { return 0; } }
        public int hPal { get { return 0; } set { } }
        public short Type { get { return 1; } }
        public int Width { get { return Image.Width * 2540 / 96; } }
        public int Height { get { return Image.Height * 2540 / 96; } }
        public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds) { }
    }
}
