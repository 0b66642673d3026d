namespace Downloader.UI
{
    partial class InstallForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallForm));
            this.minimizeBtn = new TransparentButton();
            this.closeBtn = new TransparentButton();
            this.multiPanel1 = new MultiPanel();
            this.WelcomePage = new MultiPanelPage();
            this.welcomeContinueBtn = new TransparentButton();
            this.welcomeCancelBtn = new TransparentButton();
            this.MainSettingPage = new MultiPanelPage();
            this.transparentButton11 = new TransparentButton();
            this.transparentButton10 = new TransparentButton();
            this.transparentButton9 = new TransparentButton();
            this.transparentButton8 = new TransparentButton();
            this.mainSettingsContinueBtn = new TransparentButton();
            this.mainSettingsBackBtn = new TransparentButton();
            this.advancedSettingsCheckBox = new DesignedCheckBox();
            this.quickSettingsCheckBox = new DesignedCheckBox();
            this.AdvancedSettingsPage = new MultiPanelPage();
            this.transparentButton18 = new TransparentButton();
            this.transparentButton19 = new TransparentButton();
            this.torrentsCheckBox = new DesignedCheckBox();
            this.transparentButton7 = new TransparentButton();
            this.transparentButton6 = new TransparentButton();
            this.transparentButton5 = new TransparentButton();
            this.transparentButton4 = new TransparentButton();
            this.transparentButton3 = new TransparentButton();
            this.transparentButton2 = new TransparentButton();
            this.mediaBurnCheckBox = new DesignedCheckBox();
            this.compressedFilesCheckBox = new DesignedCheckBox();
            this.launchAtStartupCheckBox = new DesignedCheckBox();
            this.advancedSettingsContinueBtn = new TransparentButton();
            this.advancedSettingsBackBtn = new TransparentButton();
            this.LanguageSelectionPage = new MultiPanelPage();
            this.transparentButton17 = new TransparentButton();
            this.transparentButton16 = new TransparentButton();
            this.transparentButton15 = new TransparentButton();
            this.transparentButton14 = new TransparentButton();
            this.transparentButton13 = new TransparentButton();
            this.transparentButton12 = new TransparentButton();
            this.hebrewPictureBox = new System.Windows.Forms.PictureBox();
            this.hebrewCheckBox = new DesignedCheckBox();
            this.dutchPictureBox = new System.Windows.Forms.PictureBox();
            this.dutchCheckBox = new DesignedCheckBox();
            this.germanPictureBox = new System.Windows.Forms.PictureBox();
            this.germanCheckBox = new DesignedCheckBox();
            this.russianPictureBox = new System.Windows.Forms.PictureBox();
            this.russianCheckBox = new DesignedCheckBox();
            this.spanishPictureBox = new System.Windows.Forms.PictureBox();
            this.spanishCheckBox = new DesignedCheckBox();
            this.englishPictureBox = new System.Windows.Forms.PictureBox();
            this.englishCheckBox = new DesignedCheckBox();
            this.langSettingsContinueBtn = new TransparentButton();
            this.langSettingsBackBtn = new TransparentButton();
            this.tosPage = new MultiPanelPage();
            this.tosLinkBtn = new TransparentButton();
            this.tosContinueBtn = new TransparentButton();
            this.tosBackBtn = new TransparentButton();
            this.downloadPage = new MultiPanelPage();
            this.remoteSlideshowPictureBox1 = new RemoteSlideshowPictureBox();
            this.progressLabel = new System.Windows.Forms.Label();
            this.donePage = new MultiPanelPage();
            this.activateBtn = new TransparentButton();
            this.failurePage = new MultiPanelPage();
            this.transparentButton1 = new TransparentButton();
            this.failureRetrylBtn = new TransparentButton();
            this.failureCancelBtn = new TransparentButton();
            this.multiPanel1.SuspendLayout();
            this.WelcomePage.SuspendLayout();
            this.MainSettingPage.SuspendLayout();
            this.AdvancedSettingsPage.SuspendLayout();
            this.LanguageSelectionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hebrewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dutchPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.germanPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.russianPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spanishPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.englishPictureBox)).BeginInit();
            this.tosPage.SuspendLayout();
            this.downloadPage.SuspendLayout();
            this.donePage.SuspendLayout();
            this.failurePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // minimizeBtn
            // 
            this.minimizeBtn.BackColor = System.Drawing.Color.Transparent;
            this.minimizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.minimizeBtn.Location = new System.Drawing.Point(963, 11);
            this.minimizeBtn.Name = "minimizeBtn";
            this.minimizeBtn.Size = new System.Drawing.Size(11, 11);
            this.minimizeBtn.TabIndex = 2;
            this.minimizeBtn.TabStop = false;
            this.minimizeBtn.Text = "transparentButton2";
            this.minimizeBtn.Click += new System.EventHandler(this.minimizeBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Transparent;
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.Location = new System.Drawing.Point(980, 11);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(11, 11);
            this.closeBtn.TabIndex = 1;
            this.closeBtn.TabStop = false;
            this.closeBtn.Text = "transparentButton1";
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // multiPanel1
            // 
            this.multiPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.multiPanel1.Controls.Add(this.WelcomePage);
            this.multiPanel1.Controls.Add(this.MainSettingPage);
            this.multiPanel1.Controls.Add(this.AdvancedSettingsPage);
            this.multiPanel1.Controls.Add(this.LanguageSelectionPage);
            this.multiPanel1.Controls.Add(this.tosPage);
            this.multiPanel1.Controls.Add(this.downloadPage);
            this.multiPanel1.Controls.Add(this.donePage);
            this.multiPanel1.Controls.Add(this.failurePage);
            this.multiPanel1.Location = new System.Drawing.Point(0, 0);
            this.multiPanel1.Name = "multiPanel1";
            this.multiPanel1.SelectedPage = this.AdvancedSettingsPage;
            this.multiPanel1.Size = new System.Drawing.Size(1002, 510);
            this.multiPanel1.TabIndex = 0;
            this.multiPanel1.useDoubleBuffer = false;
            // 
            // WelcomePage
            // 
            this.WelcomePage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_01C;
            this.WelcomePage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.WelcomePage.Controls.Add(this.welcomeContinueBtn);
            this.WelcomePage.Controls.Add(this.welcomeCancelBtn);
            this.WelcomePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WelcomePage.Location = new System.Drawing.Point(0, 0);
            this.WelcomePage.Name = "WelcomePage";
            this.WelcomePage.Size = new System.Drawing.Size(1000, 508);
            this.WelcomePage.TabIndex = 0;
            this.WelcomePage.Text = "WelcomePage";
            // 
            // welcomeContinueBtn
            // 
            this.welcomeContinueBtn.BackColor = System.Drawing.Color.Transparent;
            this.welcomeContinueBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.welcomeContinueBtn.Location = new System.Drawing.Point(879, 472);
            this.welcomeContinueBtn.Name = "welcomeContinueBtn";
            this.welcomeContinueBtn.Size = new System.Drawing.Size(77, 17);
            this.welcomeContinueBtn.TabIndex = 1;
            this.welcomeContinueBtn.TabStop = false;
            this.welcomeContinueBtn.Text = "transparentButton1";
            this.welcomeContinueBtn.Click += new System.EventHandler(this.welcomeContinueBtn_Click);
            // 
            // welcomeCancelBtn
            // 
            this.welcomeCancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.welcomeCancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.welcomeCancelBtn.Location = new System.Drawing.Point(781, 472);
            this.welcomeCancelBtn.Name = "welcomeCancelBtn";
            this.welcomeCancelBtn.Size = new System.Drawing.Size(77, 17);
            this.welcomeCancelBtn.TabIndex = 0;
            this.welcomeCancelBtn.TabStop = false;
            this.welcomeCancelBtn.Text = "transparentButton1";
            this.welcomeCancelBtn.Click += new System.EventHandler(this.welcomeCancelBtn_Click);
            // 
            // MainSettingPage
            // 
            this.MainSettingPage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_02;
            this.MainSettingPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.MainSettingPage.Controls.Add(this.transparentButton11);
            this.MainSettingPage.Controls.Add(this.transparentButton10);
            this.MainSettingPage.Controls.Add(this.transparentButton9);
            this.MainSettingPage.Controls.Add(this.transparentButton8);
            this.MainSettingPage.Controls.Add(this.mainSettingsContinueBtn);
            this.MainSettingPage.Controls.Add(this.mainSettingsBackBtn);
            this.MainSettingPage.Controls.Add(this.advancedSettingsCheckBox);
            this.MainSettingPage.Controls.Add(this.quickSettingsCheckBox);
            this.MainSettingPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSettingPage.Location = new System.Drawing.Point(0, 0);
            this.MainSettingPage.Name = "MainSettingPage";
            this.MainSettingPage.Size = new System.Drawing.Size(1000, 508);
            this.MainSettingPage.TabIndex = 1;
            this.MainSettingPage.Text = "MainSettingPage";
            // 
            // transparentButton11
            // 
            this.transparentButton11.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton11.Location = new System.Drawing.Point(604, 379);
            this.transparentButton11.Name = "transparentButton11";
            this.transparentButton11.Size = new System.Drawing.Size(200, 45);
            this.transparentButton11.TabIndex = 7;
            this.transparentButton11.TabStop = false;
            this.transparentButton11.Text = "transparentButton11";
            this.transparentButton11.Click += new System.EventHandler(this.advancedSettingsCheckBox_Click);
            // 
            // transparentButton10
            // 
            this.transparentButton10.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton10.Location = new System.Drawing.Point(193, 379);
            this.transparentButton10.Name = "transparentButton10";
            this.transparentButton10.Size = new System.Drawing.Size(247, 45);
            this.transparentButton10.TabIndex = 6;
            this.transparentButton10.TabStop = false;
            this.transparentButton10.Text = "transparentButton10";
            this.transparentButton10.Click += new System.EventHandler(this.quickSettingsCheckBox_Click);
            // 
            // transparentButton9
            // 
            this.transparentButton9.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton9.Location = new System.Drawing.Point(615, 174);
            this.transparentButton9.Name = "transparentButton9";
            this.transparentButton9.Size = new System.Drawing.Size(172, 173);
            this.transparentButton9.TabIndex = 5;
            this.transparentButton9.TabStop = false;
            this.transparentButton9.Text = "transparentButton9";
            this.transparentButton9.Click += new System.EventHandler(this.advancedSettingsCheckBox_Click);
            // 
            // transparentButton8
            // 
            this.transparentButton8.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton8.Location = new System.Drawing.Point(226, 174);
            this.transparentButton8.Name = "transparentButton8";
            this.transparentButton8.Size = new System.Drawing.Size(172, 173);
            this.transparentButton8.TabIndex = 4;
            this.transparentButton8.TabStop = false;
            this.transparentButton8.Text = "transparentButton8";
            this.transparentButton8.Click += new System.EventHandler(this.quickSettingsCheckBox_Click);
            // 
            // mainSettingsContinueBtn
            // 
            this.mainSettingsContinueBtn.BackColor = System.Drawing.Color.Transparent;
            this.mainSettingsContinueBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mainSettingsContinueBtn.Location = new System.Drawing.Point(880, 472);
            this.mainSettingsContinueBtn.Name = "mainSettingsContinueBtn";
            this.mainSettingsContinueBtn.Size = new System.Drawing.Size(77, 17);
            this.mainSettingsContinueBtn.TabIndex = 3;
            this.mainSettingsContinueBtn.TabStop = false;
            this.mainSettingsContinueBtn.Text = "transparentButton1";
            this.mainSettingsContinueBtn.Click += new System.EventHandler(this.mainSettingsContinueBtn_Click);
            // 
            // mainSettingsBackBtn
            // 
            this.mainSettingsBackBtn.BackColor = System.Drawing.Color.Transparent;
            this.mainSettingsBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mainSettingsBackBtn.Location = new System.Drawing.Point(781, 472);
            this.mainSettingsBackBtn.Name = "mainSettingsBackBtn";
            this.mainSettingsBackBtn.Size = new System.Drawing.Size(77, 17);
            this.mainSettingsBackBtn.TabIndex = 2;
            this.mainSettingsBackBtn.TabStop = false;
            this.mainSettingsBackBtn.Text = "transparentButton1";
            this.mainSettingsBackBtn.Click += new System.EventHandler(this.mainSettingsBackBtn_Click);
            // 
            // advancedSettingsCheckBox
            // 
            this.advancedSettingsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.advancedSettingsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advancedSettingsCheckBox.BackgroundImage")));
            this.advancedSettingsCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.advancedSettingsCheckBox.ChangeAtClick = false;
            this.advancedSettingsCheckBox.Checked = false;
            this.advancedSettingsCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.advancedSettingsCheckBox.Location = new System.Drawing.Point(627, 349);
            this.advancedSettingsCheckBox.Name = "advancedSettingsCheckBox";
            this.advancedSettingsCheckBox.Size = new System.Drawing.Size(29, 29);
            this.advancedSettingsCheckBox.TabIndex = 1;
            this.advancedSettingsCheckBox.Click += new System.EventHandler(this.mainSettingsCheckBox_CheckedChanged);
            // 
            // quickSettingsCheckBox
            // 
            this.quickSettingsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.quickSettingsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("quickSettingsCheckBox.BackgroundImage")));
            this.quickSettingsCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.quickSettingsCheckBox.ChangeAtClick = false;
            this.quickSettingsCheckBox.Checked = true;
            this.quickSettingsCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.quickSettingsCheckBox.Location = new System.Drawing.Point(210, 350);
            this.quickSettingsCheckBox.Name = "quickSettingsCheckBox";
            this.quickSettingsCheckBox.Size = new System.Drawing.Size(29, 29);
            this.quickSettingsCheckBox.TabIndex = 0;
            this.quickSettingsCheckBox.Click += new System.EventHandler(this.mainSettingsCheckBox_CheckedChanged);
            // 
            // AdvancedSettingsPage
            // 
            this.AdvancedSettingsPage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_02_Advanced__A_;
            this.AdvancedSettingsPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton18);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton19);
            this.AdvancedSettingsPage.Controls.Add(this.torrentsCheckBox);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton7);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton6);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton5);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton4);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton3);
            this.AdvancedSettingsPage.Controls.Add(this.transparentButton2);
            this.AdvancedSettingsPage.Controls.Add(this.mediaBurnCheckBox);
            this.AdvancedSettingsPage.Controls.Add(this.compressedFilesCheckBox);
            this.AdvancedSettingsPage.Controls.Add(this.launchAtStartupCheckBox);
            this.AdvancedSettingsPage.Controls.Add(this.advancedSettingsContinueBtn);
            this.AdvancedSettingsPage.Controls.Add(this.advancedSettingsBackBtn);
            this.AdvancedSettingsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdvancedSettingsPage.Location = new System.Drawing.Point(0, 0);
            this.AdvancedSettingsPage.Name = "AdvancedSettingsPage";
            this.AdvancedSettingsPage.Size = new System.Drawing.Size(1000, 508);
            this.AdvancedSettingsPage.TabIndex = 2;
            this.AdvancedSettingsPage.Text = "AdvancedSettingsPage";
            // 
            // transparentButton18
            // 
            this.transparentButton18.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton18.Location = new System.Drawing.Point(515, 380);
            this.transparentButton18.Name = "transparentButton18";
            this.transparentButton18.Size = new System.Drawing.Size(210, 60);
            this.transparentButton18.TabIndex = 17;
            this.transparentButton18.TabStop = false;
            this.transparentButton18.Text = "transparentButton18";
            this.transparentButton18.Click += new System.EventHandler(this.torrentFilesCheckBox_Click);
            // 
            // transparentButton19
            // 
            this.transparentButton19.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton19.Location = new System.Drawing.Point(555, 217);
            this.transparentButton19.Name = "transparentButton19";
            this.transparentButton19.Size = new System.Drawing.Size(135, 135);
            this.transparentButton19.TabIndex = 16;
            this.transparentButton19.TabStop = false;
            this.transparentButton19.Text = "transparentButton19";
            this.transparentButton19.Click += new System.EventHandler(this.torrentFilesCheckBox_Click);
            // 
            // torrentsCheckBox
            // 
            this.torrentsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.torrentsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("torrentsCheckBox.BackgroundImage")));
            this.torrentsCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.torrentsCheckBox.ChangeAtClick = true;
            this.torrentsCheckBox.Checked = true;
            this.torrentsCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.torrentsCheckBox.Location = new System.Drawing.Point(551, 350);
            this.torrentsCheckBox.Name = "torrentsCheckBox";
            this.torrentsCheckBox.Size = new System.Drawing.Size(29, 29);
            this.torrentsCheckBox.TabIndex = 15;
            // 
            // transparentButton7
            // 
            this.transparentButton7.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton7.Location = new System.Drawing.Point(763, 380);
            this.transparentButton7.Name = "transparentButton7";
            this.transparentButton7.Size = new System.Drawing.Size(210, 60);
            this.transparentButton7.TabIndex = 14;
            this.transparentButton7.TabStop = false;
            this.transparentButton7.Text = "transparentButton7";
            this.transparentButton7.Click += new System.EventHandler(this.mediaBurnCheckBox_Click);
            // 
            // transparentButton6
            // 
            this.transparentButton6.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton6.Location = new System.Drawing.Point(269, 380);
            this.transparentButton6.Name = "transparentButton6";
            this.transparentButton6.Size = new System.Drawing.Size(210, 60);
            this.transparentButton6.TabIndex = 13;
            this.transparentButton6.TabStop = false;
            this.transparentButton6.Text = "transparentButton6";
            this.transparentButton6.Click += new System.EventHandler(this.compressedFilesCheckBox_Click);
            // 
            // transparentButton5
            // 
            this.transparentButton5.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton5.Location = new System.Drawing.Point(53, 380);
            this.transparentButton5.Name = "transparentButton5";
            this.transparentButton5.Size = new System.Drawing.Size(180, 60);
            this.transparentButton5.TabIndex = 12;
            this.transparentButton5.TabStop = false;
            this.transparentButton5.Text = "transparentButton5";
            this.transparentButton5.Click += new System.EventHandler(this.launchAtStartupCheckBox_Click);
            // 
            // transparentButton4
            // 
            this.transparentButton4.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton4.Location = new System.Drawing.Point(806, 217);
            this.transparentButton4.Name = "transparentButton4";
            this.transparentButton4.Size = new System.Drawing.Size(135, 135);
            this.transparentButton4.TabIndex = 11;
            this.transparentButton4.TabStop = false;
            this.transparentButton4.Text = "transparentButton4";
            this.transparentButton4.Click += new System.EventHandler(this.mediaBurnCheckBox_Click);
            // 
            // transparentButton3
            // 
            this.transparentButton3.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton3.Location = new System.Drawing.Point(310, 217);
            this.transparentButton3.Name = "transparentButton3";
            this.transparentButton3.Size = new System.Drawing.Size(135, 135);
            this.transparentButton3.TabIndex = 10;
            this.transparentButton3.TabStop = false;
            this.transparentButton3.Text = "transparentButton3";
            this.transparentButton3.Click += new System.EventHandler(this.compressedFilesCheckBox_Click);
            // 
            // transparentButton2
            // 
            this.transparentButton2.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton2.Location = new System.Drawing.Point(68, 217);
            this.transparentButton2.Name = "transparentButton2";
            this.transparentButton2.Size = new System.Drawing.Size(135, 135);
            this.transparentButton2.TabIndex = 9;
            this.transparentButton2.TabStop = false;
            this.transparentButton2.Text = "transparentButton2";
            this.transparentButton2.Click += new System.EventHandler(this.launchAtStartupCheckBox_Click);
            // 
            // mediaBurnCheckBox
            // 
            this.mediaBurnCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mediaBurnCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mediaBurnCheckBox.BackgroundImage")));
            this.mediaBurnCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mediaBurnCheckBox.ChangeAtClick = true;
            this.mediaBurnCheckBox.Checked = false;
            this.mediaBurnCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mediaBurnCheckBox.Location = new System.Drawing.Point(793, 350);
            this.mediaBurnCheckBox.Name = "mediaBurnCheckBox";
            this.mediaBurnCheckBox.Size = new System.Drawing.Size(29, 29);
            this.mediaBurnCheckBox.TabIndex = 8;
            // 
            // compressedFilesCheckBox
            // 
            this.compressedFilesCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.compressedFilesCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("compressedFilesCheckBox.BackgroundImage")));
            this.compressedFilesCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.compressedFilesCheckBox.ChangeAtClick = true;
            this.compressedFilesCheckBox.Checked = true;
            this.compressedFilesCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.compressedFilesCheckBox.Location = new System.Drawing.Point(272, 350);
            this.compressedFilesCheckBox.Name = "compressedFilesCheckBox";
            this.compressedFilesCheckBox.Size = new System.Drawing.Size(29, 29);
            this.compressedFilesCheckBox.TabIndex = 7;
            // 
            // launchAtStartupCheckBox
            // 
            this.launchAtStartupCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.launchAtStartupCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("launchAtStartupCheckBox.BackgroundImage")));
            this.launchAtStartupCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.launchAtStartupCheckBox.ChangeAtClick = true;
            this.launchAtStartupCheckBox.Checked = true;
            this.launchAtStartupCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.launchAtStartupCheckBox.Location = new System.Drawing.Point(28, 350);
            this.launchAtStartupCheckBox.Name = "launchAtStartupCheckBox";
            this.launchAtStartupCheckBox.Size = new System.Drawing.Size(29, 29);
            this.launchAtStartupCheckBox.TabIndex = 6;
            // 
            // advancedSettingsContinueBtn
            // 
            this.advancedSettingsContinueBtn.BackColor = System.Drawing.Color.Transparent;
            this.advancedSettingsContinueBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.advancedSettingsContinueBtn.Location = new System.Drawing.Point(880, 472);
            this.advancedSettingsContinueBtn.Name = "advancedSettingsContinueBtn";
            this.advancedSettingsContinueBtn.Size = new System.Drawing.Size(77, 17);
            this.advancedSettingsContinueBtn.TabIndex = 5;
            this.advancedSettingsContinueBtn.TabStop = false;
            this.advancedSettingsContinueBtn.Text = "advancedSettingsContinueBtn";
            this.advancedSettingsContinueBtn.Click += new System.EventHandler(this.advancedSettingsContinueBtn_Click);
            // 
            // advancedSettingsBackBtn
            // 
            this.advancedSettingsBackBtn.BackColor = System.Drawing.Color.Transparent;
            this.advancedSettingsBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.advancedSettingsBackBtn.Location = new System.Drawing.Point(781, 472);
            this.advancedSettingsBackBtn.Name = "advancedSettingsBackBtn";
            this.advancedSettingsBackBtn.Size = new System.Drawing.Size(77, 17);
            this.advancedSettingsBackBtn.TabIndex = 4;
            this.advancedSettingsBackBtn.TabStop = false;
            this.advancedSettingsBackBtn.Text = "advancedSettingsBackBtn";
            this.advancedSettingsBackBtn.Click += new System.EventHandler(this.advancedSettingsBackBtn_Click);
            // 
            // LanguageSelectionPage
            // 
            this.LanguageSelectionPage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_02_Simple_A_;
            this.LanguageSelectionPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LanguageSelectionPage.Controls.Add(this.transparentButton17);
            this.LanguageSelectionPage.Controls.Add(this.transparentButton16);
            this.LanguageSelectionPage.Controls.Add(this.transparentButton15);
            this.LanguageSelectionPage.Controls.Add(this.transparentButton14);
            this.LanguageSelectionPage.Controls.Add(this.transparentButton13);
            this.LanguageSelectionPage.Controls.Add(this.transparentButton12);
            this.LanguageSelectionPage.Controls.Add(this.hebrewPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.hebrewCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.dutchPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.dutchCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.germanPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.germanCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.russianPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.russianCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.spanishPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.spanishCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.englishPictureBox);
            this.LanguageSelectionPage.Controls.Add(this.englishCheckBox);
            this.LanguageSelectionPage.Controls.Add(this.langSettingsContinueBtn);
            this.LanguageSelectionPage.Controls.Add(this.langSettingsBackBtn);
            this.LanguageSelectionPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LanguageSelectionPage.Location = new System.Drawing.Point(0, 0);
            this.LanguageSelectionPage.Name = "LanguageSelectionPage";
            this.LanguageSelectionPage.Size = new System.Drawing.Size(1000, 508);
            this.LanguageSelectionPage.TabIndex = 3;
            this.LanguageSelectionPage.Text = "LanguageSelectionPage";
            // 
            // transparentButton17
            // 
            this.transparentButton17.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton17.Location = new System.Drawing.Point(835, 216);
            this.transparentButton17.Name = "transparentButton17";
            this.transparentButton17.Size = new System.Drawing.Size(138, 144);
            this.transparentButton17.TabIndex = 23;
            this.transparentButton17.TabStop = false;
            this.transparentButton17.Text = "transparentButton17";
            this.transparentButton17.Click += new System.EventHandler(this.transparentButton17_Click);
            // 
            // transparentButton16
            // 
            this.transparentButton16.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton16.Location = new System.Drawing.Point(677, 216);
            this.transparentButton16.Name = "transparentButton16";
            this.transparentButton16.Size = new System.Drawing.Size(138, 144);
            this.transparentButton16.TabIndex = 22;
            this.transparentButton16.TabStop = false;
            this.transparentButton16.Text = "transparentButton16";
            this.transparentButton16.Click += new System.EventHandler(this.transparentButton16_Click);
            // 
            // transparentButton15
            // 
            this.transparentButton15.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton15.Location = new System.Drawing.Point(520, 216);
            this.transparentButton15.Name = "transparentButton15";
            this.transparentButton15.Size = new System.Drawing.Size(138, 144);
            this.transparentButton15.TabIndex = 21;
            this.transparentButton15.TabStop = false;
            this.transparentButton15.Text = "transparentButton15";
            this.transparentButton15.Click += new System.EventHandler(this.transparentButton15_Click);
            // 
            // transparentButton14
            // 
            this.transparentButton14.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton14.Location = new System.Drawing.Point(359, 216);
            this.transparentButton14.Name = "transparentButton14";
            this.transparentButton14.Size = new System.Drawing.Size(138, 144);
            this.transparentButton14.TabIndex = 20;
            this.transparentButton14.TabStop = false;
            this.transparentButton14.Text = "transparentButton14";
            this.transparentButton14.Click += new System.EventHandler(this.transparentButton14_Click);
            // 
            // transparentButton13
            // 
            this.transparentButton13.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton13.Location = new System.Drawing.Point(197, 216);
            this.transparentButton13.Name = "transparentButton13";
            this.transparentButton13.Size = new System.Drawing.Size(138, 144);
            this.transparentButton13.TabIndex = 19;
            this.transparentButton13.TabStop = false;
            this.transparentButton13.Text = "transparentButton13";
            this.transparentButton13.Click += new System.EventHandler(this.transparentButton13_Click);
            // 
            // transparentButton12
            // 
            this.transparentButton12.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton12.Location = new System.Drawing.Point(38, 216);
            this.transparentButton12.Name = "transparentButton12";
            this.transparentButton12.Size = new System.Drawing.Size(138, 144);
            this.transparentButton12.TabIndex = 18;
            this.transparentButton12.TabStop = false;
            this.transparentButton12.Text = "transparentButton12";
            this.transparentButton12.Click += new System.EventHandler(this.transparentButton12_Click);
            // 
            // hebrewPictureBox
            // 
            this.hebrewPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.hebrewPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.hebrewPictureBox.Location = new System.Drawing.Point(848, 401);
            this.hebrewPictureBox.Name = "hebrewPictureBox";
            this.hebrewPictureBox.Size = new System.Drawing.Size(114, 64);
            this.hebrewPictureBox.TabIndex = 17;
            this.hebrewPictureBox.TabStop = false;
            this.hebrewPictureBox.Visible = false;
            // 
            // hebrewCheckBox
            // 
            this.hebrewCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.hebrewCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hebrewCheckBox.BackgroundImage")));
            this.hebrewCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.hebrewCheckBox.ChangeAtClick = false;
            this.hebrewCheckBox.Checked = false;
            this.hebrewCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hebrewCheckBox.Location = new System.Drawing.Point(892, 366);
            this.hebrewCheckBox.Name = "hebrewCheckBox";
            this.hebrewCheckBox.Size = new System.Drawing.Size(29, 29);
            this.hebrewCheckBox.TabIndex = 16;
            this.hebrewCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // dutchPictureBox
            // 
            this.dutchPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.dutchPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.dutchPictureBox.Location = new System.Drawing.Point(690, 401);
            this.dutchPictureBox.Name = "dutchPictureBox";
            this.dutchPictureBox.Size = new System.Drawing.Size(114, 64);
            this.dutchPictureBox.TabIndex = 15;
            this.dutchPictureBox.TabStop = false;
            this.dutchPictureBox.Visible = false;
            // 
            // dutchCheckBox
            // 
            this.dutchCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.dutchCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dutchCheckBox.BackgroundImage")));
            this.dutchCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dutchCheckBox.ChangeAtClick = false;
            this.dutchCheckBox.Checked = false;
            this.dutchCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dutchCheckBox.Location = new System.Drawing.Point(734, 366);
            this.dutchCheckBox.Name = "dutchCheckBox";
            this.dutchCheckBox.Size = new System.Drawing.Size(29, 29);
            this.dutchCheckBox.TabIndex = 14;
            this.dutchCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // germanPictureBox
            // 
            this.germanPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.germanPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.germanPictureBox.Location = new System.Drawing.Point(532, 401);
            this.germanPictureBox.Name = "germanPictureBox";
            this.germanPictureBox.Size = new System.Drawing.Size(114, 64);
            this.germanPictureBox.TabIndex = 13;
            this.germanPictureBox.TabStop = false;
            this.germanPictureBox.Visible = false;
            // 
            // germanCheckBox
            // 
            this.germanCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.germanCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("germanCheckBox.BackgroundImage")));
            this.germanCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.germanCheckBox.ChangeAtClick = false;
            this.germanCheckBox.Checked = false;
            this.germanCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.germanCheckBox.Location = new System.Drawing.Point(576, 366);
            this.germanCheckBox.Name = "germanCheckBox";
            this.germanCheckBox.Size = new System.Drawing.Size(29, 29);
            this.germanCheckBox.TabIndex = 12;
            this.germanCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // russianPictureBox
            // 
            this.russianPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.russianPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.russianPictureBox.Location = new System.Drawing.Point(371, 403);
            this.russianPictureBox.Name = "russianPictureBox";
            this.russianPictureBox.Size = new System.Drawing.Size(114, 64);
            this.russianPictureBox.TabIndex = 11;
            this.russianPictureBox.TabStop = false;
            this.russianPictureBox.Visible = false;
            // 
            // russianCheckBox
            // 
            this.russianCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.russianCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("russianCheckBox.BackgroundImage")));
            this.russianCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.russianCheckBox.ChangeAtClick = false;
            this.russianCheckBox.Checked = false;
            this.russianCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.russianCheckBox.Location = new System.Drawing.Point(415, 366);
            this.russianCheckBox.Name = "russianCheckBox";
            this.russianCheckBox.Size = new System.Drawing.Size(29, 29);
            this.russianCheckBox.TabIndex = 10;
            this.russianCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // spanishPictureBox
            // 
            this.spanishPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.spanishPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.spanishPictureBox.Location = new System.Drawing.Point(207, 403);
            this.spanishPictureBox.Name = "spanishPictureBox";
            this.spanishPictureBox.Size = new System.Drawing.Size(114, 64);
            this.spanishPictureBox.TabIndex = 9;
            this.spanishPictureBox.TabStop = false;
            this.spanishPictureBox.Visible = false;
            // 
            // spanishCheckBox
            // 
            this.spanishCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.spanishCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("spanishCheckBox.BackgroundImage")));
            this.spanishCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.spanishCheckBox.ChangeAtClick = false;
            this.spanishCheckBox.Checked = false;
            this.spanishCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.spanishCheckBox.Location = new System.Drawing.Point(252, 366);
            this.spanishCheckBox.Name = "spanishCheckBox";
            this.spanishCheckBox.Size = new System.Drawing.Size(29, 29);
            this.spanishCheckBox.TabIndex = 8;
            this.spanishCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // englishPictureBox
            // 
            this.englishPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.englishPictureBox.Image = global::Downloader.Properties.Resources.Selected_Language;
            this.englishPictureBox.Location = new System.Drawing.Point(47, 403);
            this.englishPictureBox.Name = "englishPictureBox";
            this.englishPictureBox.Size = new System.Drawing.Size(114, 64);
            this.englishPictureBox.TabIndex = 7;
            this.englishPictureBox.TabStop = false;
            // 
            // englishCheckBox
            // 
            this.englishCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.englishCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("englishCheckBox.BackgroundImage")));
            this.englishCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.englishCheckBox.ChangeAtClick = false;
            this.englishCheckBox.Checked = true;
            this.englishCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.englishCheckBox.Location = new System.Drawing.Point(92, 366);
            this.englishCheckBox.Name = "englishCheckBox";
            this.englishCheckBox.Size = new System.Drawing.Size(29, 29);
            this.englishCheckBox.TabIndex = 6;
            this.englishCheckBox.Click += new System.EventHandler(this.langSettingsCheckBox_CheckedChanged);
            // 
            // langSettingsContinueBtn
            // 
            this.langSettingsContinueBtn.BackColor = System.Drawing.Color.Transparent;
            this.langSettingsContinueBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.langSettingsContinueBtn.Location = new System.Drawing.Point(880, 472);
            this.langSettingsContinueBtn.Name = "langSettingsContinueBtn";
            this.langSettingsContinueBtn.Size = new System.Drawing.Size(77, 17);
            this.langSettingsContinueBtn.TabIndex = 5;
            this.langSettingsContinueBtn.TabStop = false;
            this.langSettingsContinueBtn.Text = "langSettingsContinueBtn";
            this.langSettingsContinueBtn.Click += new System.EventHandler(this.langSettingsContinueBtn_Click);
            // 
            // langSettingsBackBtn
            // 
            this.langSettingsBackBtn.BackColor = System.Drawing.Color.Transparent;
            this.langSettingsBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.langSettingsBackBtn.Location = new System.Drawing.Point(781, 472);
            this.langSettingsBackBtn.Name = "langSettingsBackBtn";
            this.langSettingsBackBtn.Size = new System.Drawing.Size(77, 17);
            this.langSettingsBackBtn.TabIndex = 4;
            this.langSettingsBackBtn.TabStop = false;
            this.langSettingsBackBtn.Text = "langSettingsBackBtn";
            this.langSettingsBackBtn.Click += new System.EventHandler(this.langSettingsBackBtn_Click);
            // 
            // tosPage
            // 
            this.tosPage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_03;
            this.tosPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tosPage.Controls.Add(this.tosLinkBtn);
            this.tosPage.Controls.Add(this.tosContinueBtn);
            this.tosPage.Controls.Add(this.tosBackBtn);
            this.tosPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tosPage.Location = new System.Drawing.Point(0, 0);
            this.tosPage.Name = "tosPage";
            this.tosPage.Size = new System.Drawing.Size(1000, 508);
            this.tosPage.TabIndex = 4;
            this.tosPage.Text = "tosPage";
            // 
            // tosLinkBtn
            // 
            this.tosLinkBtn.BackColor = System.Drawing.Color.Transparent;
            this.tosLinkBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tosLinkBtn.Location = new System.Drawing.Point(540, 153);
            this.tosLinkBtn.Name = "tosLinkBtn";
            this.tosLinkBtn.Size = new System.Drawing.Size(155, 23);
            this.tosLinkBtn.TabIndex = 8;
            this.tosLinkBtn.TabStop = false;
            this.tosLinkBtn.Text = "tosLinkBtn";
            this.tosLinkBtn.Click += new System.EventHandler(this.tosLinkBtn_Click);
            // 
            // tosContinueBtn
            // 
            this.tosContinueBtn.BackColor = System.Drawing.Color.Transparent;
            this.tosContinueBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tosContinueBtn.Location = new System.Drawing.Point(879, 472);
            this.tosContinueBtn.Name = "tosContinueBtn";
            this.tosContinueBtn.Size = new System.Drawing.Size(77, 17);
            this.tosContinueBtn.TabIndex = 7;
            this.tosContinueBtn.TabStop = false;
            this.tosContinueBtn.Text = "tosContinueBtn";
            this.tosContinueBtn.Click += new System.EventHandler(this.tosContinueBtn_Click);
            // 
            // tosBackBtn
            // 
            this.tosBackBtn.BackColor = System.Drawing.Color.Transparent;
            this.tosBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tosBackBtn.Location = new System.Drawing.Point(781, 472);
            this.tosBackBtn.Name = "tosBackBtn";
            this.tosBackBtn.Size = new System.Drawing.Size(77, 17);
            this.tosBackBtn.TabIndex = 6;
            this.tosBackBtn.TabStop = false;
            this.tosBackBtn.Text = "tosBackBtn";
            this.tosBackBtn.Click += new System.EventHandler(this.tosBackBtn_Click);
            // 
            // downloadPage
            // 
            this.downloadPage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_04A;
            this.downloadPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.downloadPage.Controls.Add(this.remoteSlideshowPictureBox1);
            this.downloadPage.Controls.Add(this.progressLabel);
            this.downloadPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downloadPage.Location = new System.Drawing.Point(0, 0);
            this.downloadPage.Name = "downloadPage";
            this.downloadPage.Size = new System.Drawing.Size(1000, 508);
            this.downloadPage.TabIndex = 5;
            this.downloadPage.Text = "downloadPage";
            // 
            // remoteSlideshowPictureBox1
            // 
            this.remoteSlideshowPictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.remoteSlideshowPictureBox1.Location = new System.Drawing.Point(309, 206);
            this.remoteSlideshowPictureBox1.Name = "remoteSlideshowPictureBox1";
            this.remoteSlideshowPictureBox1.Size = new System.Drawing.Size(382, 204);
            this.remoteSlideshowPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.remoteSlideshowPictureBox1.TabIndex = 2;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.BackColor = System.Drawing.Color.Transparent;
            this.progressLabel.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.progressLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(141)))), ((int)(((byte)(225)))));
            this.progressLabel.Location = new System.Drawing.Point(393, 484);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(224, 22);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "Download progress  10%";
            // 
            // donePage
            // 
            this.donePage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_05;
            this.donePage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.donePage.Controls.Add(this.activateBtn);
            this.donePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.donePage.Location = new System.Drawing.Point(0, 0);
            this.donePage.Name = "donePage";
            this.donePage.Size = new System.Drawing.Size(1000, 508);
            this.donePage.TabIndex = 6;
            this.donePage.Text = "donePage";
            // 
            // activateBtn
            // 
            this.activateBtn.BackColor = System.Drawing.Color.Transparent;
            this.activateBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.activateBtn.Location = new System.Drawing.Point(880, 472);
            this.activateBtn.Name = "activateBtn";
            this.activateBtn.Size = new System.Drawing.Size(77, 17);
            this.activateBtn.TabIndex = 2;
            this.activateBtn.TabStop = false;
            this.activateBtn.Text = "activateBtn";
            this.activateBtn.Click += new System.EventHandler(this.activateBtn_Click);
            // 
            // failurePage
            // 
            this.failurePage.BackgroundImage = global::Downloader.Properties.Resources.Install_Window_04C;
            this.failurePage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.failurePage.Controls.Add(this.transparentButton1);
            this.failurePage.Controls.Add(this.failureRetrylBtn);
            this.failurePage.Controls.Add(this.failureCancelBtn);
            this.failurePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.failurePage.Location = new System.Drawing.Point(0, 0);
            this.failurePage.Name = "failurePage";
            this.failurePage.Size = new System.Drawing.Size(1000, 508);
            this.failurePage.TabIndex = 7;
            this.failurePage.Text = "failurePage";
            // 
            // transparentButton1
            // 
            this.transparentButton1.BackColor = System.Drawing.Color.Transparent;
            this.transparentButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transparentButton1.Location = new System.Drawing.Point(310, 207);
            this.transparentButton1.Name = "transparentButton1";
            this.transparentButton1.Size = new System.Drawing.Size(380, 202);
            this.transparentButton1.TabIndex = 4;
            this.transparentButton1.TabStop = false;
            this.transparentButton1.Text = "transparentButton1";
            this.transparentButton1.Click += new System.EventHandler(this.transparentButton1_Click);
            // 
            // failureRetrylBtn
            // 
            this.failureRetrylBtn.BackColor = System.Drawing.Color.Transparent;
            this.failureRetrylBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.failureRetrylBtn.Location = new System.Drawing.Point(880, 472);
            this.failureRetrylBtn.Name = "failureRetrylBtn";
            this.failureRetrylBtn.Size = new System.Drawing.Size(77, 17);
            this.failureRetrylBtn.TabIndex = 3;
            this.failureRetrylBtn.TabStop = false;
            this.failureRetrylBtn.Text = "transparentButton1";
            this.failureRetrylBtn.Click += new System.EventHandler(this.failureRetrylBtn_Click);
            // 
            // failureCancelBtn
            // 
            this.failureCancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.failureCancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.failureCancelBtn.Location = new System.Drawing.Point(781, 472);
            this.failureCancelBtn.Name = "failureCancelBtn";
            this.failureCancelBtn.Size = new System.Drawing.Size(77, 17);
            this.failureCancelBtn.TabIndex = 2;
            this.failureCancelBtn.TabStop = false;
            this.failureCancelBtn.Text = "transparentButton1";
            this.failureCancelBtn.Click += new System.EventHandler(this.failureCancelBtn_Click);
            // 
            // InstallForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1002, 510);
            this.Controls.Add(this.minimizeBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.multiPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InstallForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Garderix Installer";
            this.multiPanel1.ResumeLayout(false);
            this.WelcomePage.ResumeLayout(false);
            this.MainSettingPage.ResumeLayout(false);
            this.AdvancedSettingsPage.ResumeLayout(false);
            this.LanguageSelectionPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hebrewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dutchPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.germanPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.russianPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spanishPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.englishPictureBox)).EndInit();
            this.tosPage.ResumeLayout(false);
            this.downloadPage.ResumeLayout(false);
            this.downloadPage.PerformLayout();
            this.donePage.ResumeLayout(false);
            this.failurePage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private MultiPanel multiPanel1;
        private MultiPanelPage WelcomePage;
        private TransparentButton welcomeCancelBtn;
        private TransparentButton welcomeContinueBtn;
        private TransparentButton closeBtn;
        private TransparentButton minimizeBtn;
        private MultiPanelPage MainSettingPage;
        private DesignedCheckBox quickSettingsCheckBox;
        private DesignedCheckBox advancedSettingsCheckBox;
        private TransparentButton mainSettingsBackBtn;
        private MultiPanelPage AdvancedSettingsPage;
        private MultiPanelPage LanguageSelectionPage;
        private TransparentButton mainSettingsContinueBtn;
        private TransparentButton advancedSettingsContinueBtn;
        private TransparentButton advancedSettingsBackBtn;
        private TransparentButton langSettingsContinueBtn;
        private TransparentButton langSettingsBackBtn;
        private MultiPanelPage tosPage;
        private TransparentButton tosContinueBtn;
        private TransparentButton tosBackBtn;
        private MultiPanelPage downloadPage;
        private MultiPanelPage donePage;
        private TransparentButton tosLinkBtn;
        private DesignedCheckBox launchAtStartupCheckBox;
        private DesignedCheckBox mediaBurnCheckBox;
        private DesignedCheckBox compressedFilesCheckBox;
        private System.Windows.Forms.PictureBox hebrewPictureBox;
        private DesignedCheckBox hebrewCheckBox;
        private System.Windows.Forms.PictureBox dutchPictureBox;
        private DesignedCheckBox dutchCheckBox;
        private System.Windows.Forms.PictureBox germanPictureBox;
        private DesignedCheckBox germanCheckBox;
        private System.Windows.Forms.PictureBox russianPictureBox;
        private DesignedCheckBox russianCheckBox;
        private System.Windows.Forms.PictureBox spanishPictureBox;
        private DesignedCheckBox spanishCheckBox;
        private System.Windows.Forms.PictureBox englishPictureBox;
        private DesignedCheckBox englishCheckBox;
        private TransparentButton activateBtn;
        private System.Windows.Forms.Label progressLabel;
        private TransparentButton failureRetrylBtn;
        private TransparentButton failureCancelBtn;
        public MultiPanelPage failurePage;
        private TransparentButton transparentButton1;
        private RemoteSlideshowPictureBox remoteSlideshowPictureBox1;
        private TransparentButton transparentButton2;
        private TransparentButton transparentButton4;
        private TransparentButton transparentButton3;
        private TransparentButton transparentButton7;
        private TransparentButton transparentButton6;
        private TransparentButton transparentButton5;
        private TransparentButton transparentButton8;
        private TransparentButton transparentButton11;
        private TransparentButton transparentButton10;
        private TransparentButton transparentButton9;
        private TransparentButton transparentButton17;
        private TransparentButton transparentButton16;
        private TransparentButton transparentButton15;
        private TransparentButton transparentButton14;
        private TransparentButton transparentButton13;
        private TransparentButton transparentButton12;
        private TransparentButton transparentButton18;
        private TransparentButton transparentButton19;
        private DesignedCheckBox torrentsCheckBox;
    }
}
