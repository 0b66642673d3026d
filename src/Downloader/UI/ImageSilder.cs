using System;
using System.Drawing;
using System.Windows.Forms;

namespace Downloader.UI
{
    /// <summary>
    /// A picture box whose new image slides in over the old one.
    /// </summary>
    public class ImageSilder : PictureBox
    {
        private const int slideSteps = 20;

        private Timer slideTimer = new Timer();
        private Image incomingImage;
        private bool incomingFromLeft;
        private int step;

        public ImageSilder()
        {
            slideTimer.Interval = 15;
            slideTimer.Tick += slideTimer_Tick;
        }

        /// <param name="fromLeft">true: the image comes in from the left edge, false: from the right</param>
        public void slide(Image newImage, bool fromLeft)
        {
            if (incomingImage != null)
            {
                Image = incomingImage;
            }
            incomingImage = newImage;
            incomingFromLeft = fromLeft;
            step = 0;
            slideTimer.Start();
        }

        private void slideTimer_Tick(object sender, EventArgs e)
        {
            if (++step >= slideSteps)
            {
                slideTimer.Stop();
                Image = incomingImage;
                incomingImage = null;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (incomingImage != null)
            {
                int offset = Width * (slideSteps - step) / slideSteps;
                pe.Graphics.DrawImage(incomingImage, new Rectangle(incomingFromLeft ? -offset : offset, 0, Width, Height));
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // A stretched image covers the whole box. Under Mono, painting the transparent
            // background of a page whose BackgroundImageLayout is None hides the image.
            if (Image == null || SizeMode != PictureBoxSizeMode.StretchImage)
            {
                base.OnPaintBackground(pevent);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                slideTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
