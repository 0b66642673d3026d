using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Downloader.Properties;

namespace Downloader.UI
{
    /// <summary>
    /// A simple check bos implementation with the same styel as <see cref="DesignedRadioButton"/>
    /// </summary>
    public class DesignedCheckBox : UserControl
    {
        private bool _changeAtClick;

        /// <summary>
        /// If true changes the checed value at a click event
        /// </summary>
        [Browsable(true)]
        [Category("Configuration")]
        [Description("checked value changed")]
        public bool ChangeAtClick
        {
            get
            {
                return _changeAtClick;
            }
            set
            {
                _changeAtClick = value;
            }
        }

        /// <summary>
        /// Occurs when the checked value changes
        /// </summary>
        [Category("Configuration")]
        [Browsable(true)]
        [Description("checked value changed")]
        public event EventHandler CheckedChanged;

        /// <summary>
        /// Gets or sets if this check box is currently checked
        /// </summary>
        [Browsable(true)]
        [Category("Configuration")]
        [Description("Is the button set in on mode")]
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // Only a real change swaps the image and raises CheckedChanged. Assigning the
                // current value does nothing.
                if (_checked != value)
                {
                    this._checked = value;

                    if (_checked)
                        this.BackgroundImage = Resources.CheckBox_Full;
                    else
                        this.BackgroundImage = Resources.CheckBox_empty;

                    // The event is raised with null EventArgs, so handlers must not use e.
                    if (this.CheckedChanged != null)
                        CheckedChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Starts checked, which matches the CheckBox_Full image set in InitializeComponent. Change
        /// both together or the image will disagree with Checked until the first change.
        /// </summary>
        bool _checked = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignedCheckBox"/> class.
        /// </summary>
        public DesignedCheckBox()
        {
            InitializeComponent();
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Raises the click event
        /// </summary>
        public void performClick()
        {
            // OnClick reaches DesignedCheckBox_Click, so this also toggles Checked when
            // ChangeAtClick is true.
            this.OnClick(new EventArgs());
        }
        void DesignedCheckBox_Click(object sender, EventArgs e)
        {
            // Toggling goes through Checked so the image and CheckedChanged follow.
            if(_changeAtClick) this.Checked = !this.Checked;
        }

        /// <summary>
        /// Interacts with controls making shure that after the call the sender is set to checked.
        /// 
        /// currentselectedCheckBox is set to the new sender and the old value is set to false;
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">CheckedChanged EventArgs</param>
        /// <param name="currentselectedCheckBox">The current selected check box.</param>
        public static void grouped_CheckedChanged(object sender, EventArgs e, ref DesignedCheckBox currentselectedCheckBox)
        {
            // This early return also ends the nested CheckedChanged calls raised below.
            if(currentselectedCheckBox == sender) // nothing needs to be done
                return;
            // currentselectedCheckBox must not be null. Unchecking the old box before reassigning
            // makes its nested event see sender == current and return.
            currentselectedCheckBox.Checked = false;
            currentselectedCheckBox = (DesignedCheckBox)sender;
            // If the sender was just unchecked by a click, this forces it back on, so a group
            // always keeps one box checked.
            currentselectedCheckBox.Checked = true;
        } 

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DesignedCheckBox
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::Downloader.Properties.Resources.CheckBox_Full;
            this.BackgroundImageLayout = ImageLayout.None;
            this.Name = "DesignedCheckBox";
            this.Size = new System.Drawing.Size(29, 29);
            this.Click += new System.EventHandler(DesignedCheckBox_Click);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
    }
}
