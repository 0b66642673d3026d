/*
 * Provides a page control that always fills its parent and will not hold another page, plus the
 * designer that draws it in the forms designer. MultiPanelPage forces Dock to Fill in both its
 * constructor and its Dock setter, and replaces its child collection with
 * MultiPanelControlCollection, whose Add rejects null and nested pages. MultiPanelPageDesigner is
 * attached through the Designer attribute and keeps the page passed to Initialize. It uses that
 * page to paint a dashed border and four watermark copies of its Text. It also takes over the Text
 * property, so edits made in the designer refresh a parent MultiPanel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections;

namespace Downloader.UI
{
    [System.ComponentModel.Designer(typeof(MultiPanelPageDesigner))]
    public class MultiPanelPage : ContainerControl
    {
        public MultiPanelPage()
        {
            // Without this style, setting BackColor to a color with alpha below 255, such as
            // Color.Transparent, throws, so this lets the page blend with its parent.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.Dock = DockStyle.Fill;
        }

        public override DockStyle Dock
        {
            get { return base.Dock; }
            // The incoming value is ignored, so setting Dock to Top or None still leaves the page
            // at Fill.
            set { base.Dock = DockStyle.Fill; }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// The base Control calls this to build its Controls collection, so every child added
        /// through Controls passes the checks in the nested collection.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new MultiPanelControlCollection(this);
        }

        public sealed class MultiPanelControlCollection : Control.ControlCollection //Enforce that this container wont by fill with other panel of this typeof
        {
            /// <summary>
            /// The base constructor runs before these checks; a null owner or one that is not a
            /// MultiPanelPage then throws.
            /// </summary>
            public MultiPanelControlCollection(Control owner) : base(owner)
            {
                if( null == owner)
                {
                   throw new ArgumentNullException("owner", "Expected a non-null value");
                }
                MultiPanelPage ownerPage = owner as MultiPanelPage;
                if (null == ownerPage)
                {
                    throw new ArgumentException("Expected an instance of type MultiPanelPage", "owner");
                }
            }
            public override void Add(Control value)
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value", "Expected a non-null value to add");
                }
                // The cast also matches subclasses of MultiPanelPage, but only the control being
                // added is checked, not its own children.
                MultiPanelPage panel = value as MultiPanelPage;
                if (null != panel)
                {
                    throw new ArgumentException("MultiPanelPage cannot be nested", "value");
                }
                base.Add(value);
            }
        }
    }
    

    public class MultiPanelPageDesigner : ScrollableControlDesigner
    {
        private MultiPanelPage m_PanelFromDesigner;
        private Font m_watermarkFont = new Font("Arial", 8, FontStyle.Bold);
        private StringFormat m_topRightHandSideFormat = new StringFormat(StringFormatFlags.DirectionRightToLeft | StringFormatFlags.NoWrap);

        public string Text
        {
            get
            {
                return m_PanelFromDesigner.Text;
            }

            set
            {
                string oldText = m_PanelFromDesigner.Text;
                m_PanelFromDesigner.Text = value;

                IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                // The parent is refreshed only when a change service is available and the parent
                // is a MultiPanel.
                if (changeService != null)
                {
                    var p = m_PanelFromDesigner.Parent as MultiPanel;
                    if (p != null)
                    {
                        p.Refresh(); //OMG the worst kluge ever!
                    }
                }
            }
        }

        protected override void OnPaintAdornments(PaintEventArgs pea)
        {
            base.OnPaintAdornments(pea);

            using (Pen controlPen = new Pen(SystemColors.ControlDark, 1))
            {
                controlPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // One is subtracted so the right and bottom edges fall inside the control; at
                // width 200 the border ends at x = 199.
                pea.Graphics.DrawRectangle(controlPen, 0, 0, m_PanelFromDesigner.Width - 1, m_PanelFromDesigner.Height - 1);
            }

            using (Brush embededControlWatermarkBrush = new SolidBrush(Color.FromArgb(100, Color.Black)))
            {
                float textHeight = m_watermarkFont.GetHeight(pea.Graphics);
                // Each rectangle is half the width and one text line high, using integer division.
                // At width 301 and a line height of 13, the left rectangles are 150 wide at x = 0,
                // and the right ones are 150 wide at x = 150.
                RectangleF leftTopRect = new RectangleF(0, 0, m_PanelFromDesigner.Width / 2, textHeight);
                RectangleF leftBottomRect = new RectangleF(0, m_PanelFromDesigner.Height - textHeight, m_PanelFromDesigner.Width / 2, textHeight);
                RectangleF rightTopRect = new RectangleF(m_PanelFromDesigner.Width / 2, 0, m_PanelFromDesigner.Width / 2, textHeight);
                RectangleF rightBottomRect = new RectangleF(m_PanelFromDesigner.Width / 2, m_PanelFromDesigner.Height - textHeight, m_PanelFromDesigner.Width / 2, textHeight);

                pea.Graphics.DrawString(m_PanelFromDesigner.Text, m_watermarkFont, embededControlWatermarkBrush, leftTopRect);
                pea.Graphics.DrawString(m_PanelFromDesigner.Text, m_watermarkFont, embededControlWatermarkBrush, leftBottomRect);
                // The right-to-left format aligns the text to the right edge of its rectangle,
                // mirroring the left-hand copies.
                pea.Graphics.DrawString(m_PanelFromDesigner.Text, m_watermarkFont, embededControlWatermarkBrush, rightTopRect, m_topRightHandSideFormat);
                pea.Graphics.DrawString(m_PanelFromDesigner.Text, m_watermarkFont, embededControlWatermarkBrush, rightBottomRect, m_topRightHandSideFormat);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The font and the string format are created in field initializers, so they are
                // released here and only when disposing.
                m_watermarkFont.Dispose();
                m_topRightHandSideFormat.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void Initialize(IComponent component)
        {
            m_PanelFromDesigner = component as MultiPanelPage;
            if (null == m_PanelFromDesigner)
            {
                // DisplayError reports the type mismatch, but base.Initialize still runs
                // afterwards.
                DisplayError(new Exception("Expected an instance of type EmbededControl"));
            }
            base.Initialize(component);
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // Replaces the page's Text descriptor with one bound to this designer, so Text edits
            // in the Properties window go through the designer's Text setter and its parent
            // refresh.
            properties["Text"] = TypeDescriptor.CreateProperty(typeof(MultiPanelPageDesigner), (PropertyDescriptor)properties["Text"], new Attribute[0]);
        }
    }

}
