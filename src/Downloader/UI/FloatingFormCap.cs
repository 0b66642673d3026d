/*
 * Hooks mouse events on one or more controls so that dragging any of them moves the form. All
 * hooked controls share one dragging flag and one grab offset.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Downloader.UI
{
    /// <summary>
    /// Moves a borderless form: pressing the left button on a tracked control and dragging makes
    /// the form follow the mouse.
    /// </summary>
    public class FloatingFormCap
    {
        private Form form;
        private bool dragging;
        private Point grabOffset;

        public FloatingFormCap(Form form, Control cap)
        {
            this.form = form;
            if (cap != null)
            {
                manageLocationTrack(cap);
            }
        }

        public void manageLocationTrack(Control c)
        {
            c.MouseDown += (object sender, MouseEventArgs e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    dragging = true;
                    // Screen coordinates are used because the form moves under the mouse. With the
                    // form at (100,100) and a press at (130,110) the offset is (30,10), so a mouse
                    // at (200,150) puts the form at (170,140).
                    grabOffset = new Point(Control.MousePosition.X - form.Left, Control.MousePosition.Y - form.Top);
                }
            };
            c.MouseMove += (object sender, MouseEventArgs e) =>
            {
                if (dragging)
                {
                    form.Location = new Point(Control.MousePosition.X - grabOffset.X, Control.MousePosition.Y - grabOffset.Y);
                }
            };
            c.MouseUp += (object sender, MouseEventArgs e) =>
            {
                dragging = false;
            };
        }
    }
}
