/*
 * Provides a panel that shows one child page at a time. MultiPanel replaces its ordinary control
 * collection with MultiPanelPagesCollection, so only MultiPanelPage instances can become children.
 * Setting SelectedPage makes that page visible and hides every other child. The designer attribute
 * binds MultiPanelDesigner, a plain ParentControlDesigner, so pages can be placed inside the panel
 * in the forms designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using Downloader.Tools;

namespace Downloader.UI
{
    [System.ComponentModel.Designer(typeof(Downloader.UI.MultiPanelDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(Downloader.UI.MultiPanel), "multipanel")]
    public class MultiPanel : Panel
    {

        private MultiPanelPage _selectedPage;

        /// <summary>
        /// Assigning null stores null but leaves each child's visibility unchanged. Assigning a
        /// control that is not a child hides all children, because none matches it by reference.
        /// </summary>
        public MultiPanelPage SelectedPage
        {
            get
            {
                return this._selectedPage;
            }
            set
            {
                this._selectedPage = value;
                //Handle Display and Hide
                if (this._selectedPage != null)
                {
                    foreach (Control c in this.Controls)
                    {
                        if (object.ReferenceEquals(c, this._selectedPage))
                        {
                            c.Visible = true;
                        }
                        else
                        {
                            c.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the protected DoubleBuffered flag so it can be set from outside the class.
        /// </summary>
        public bool useDoubleBuffer
        {
            get
            {
                return this.DoubleBuffered;
            }
            set
            {
                this.DoubleBuffered = value;
            }
        }

        /// <summary>
        /// The Control base class calls this to create Controls, so every Add goes through the
        /// typed collection's check.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new MultiPanelPagesCollection(this);
        }
    }

    /// <summary>
    /// Holds only MultiPanelPage children, the mirror of MultiPanelPage.MultiPanelControlCollection.
    /// </summary>
    public sealed class MultiPanelPagesCollection : Control.ControlCollection
    {
        public MultiPanelPagesCollection(Control owner) : base(owner)
        {
            if (null == owner)
            {
                throw new ArgumentNullException("owner", "Expected a non-null value");
            }
            if (!(owner is MultiPanel))
            {
                throw new ArgumentException("Expected an instance of type MultiPanel", "owner");
            }
        }

        /// <summary>
        /// Rejects null and any control that is not a page before the base collection takes the
        /// child.
        /// </summary>
        public override void Add(Control value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value", "Expected a non-null value to add");
            }
            if (!(value is MultiPanelPage))
            {
                throw new ArgumentException("Only a MultiPanelPage can be added", "value");
            }
            base.Add(value);
        }
    }

    public class MultiPanelDesigner : ParentControlDesigner
    {
    }
}
