/*
 * Provides an invisible clickable area: a control with a hand cursor that draws nothing, so
 * whatever lies behind it stays visible.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Downloader.UI
{
    public class TransparentButton : Control
    {
        public TransparentButton(): base()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Opaque stops the framework from filling the background, and the empty paint
            // overrides leave the area undrawn.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.Transparent;
            TabStop = false;
            this.Cursor = Cursors.Hand;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            //nothing goes here
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //nothing goes here
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds an extended window style bit to the parameters used when the native window
                // is created.
                cp.ExStyle |= 0x0020;
                return cp;
            }
        }
    }
}
