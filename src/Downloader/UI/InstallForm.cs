/*
 * A borderless, multi-page install wizard. Its pages are welcome, quick-or-advanced choice,
 * advanced options, language, terms, download, done and failure. Button handlers move between
 * pages by setting multiPanel1.SelectedPage, and XP or older skips both settings pages. Accepting
 * the terms starts the FetchBackgroundWorker download. The public report methods can be called off
 * the UI thread: each one re-queues itself with BeginInvoke and does nothing once the form is
 * disposed. On completion the chosen options are written to an XML profile and the done page is
 * shown.
 */
using Downloader.Properties;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Downloader.Tools;
using System.Diagnostics;
using Microsoft.WindowsAPICodePack.Taskbar;
using AMS.Profile;
using System.Threading;
using System.Reflection;
using Downloader.Services;

using Downloader.VersionFetcher;

namespace Downloader.UI
{
    public partial class InstallForm : Form
    {
        /// <summary>
        /// Shared by updateProgress and tosContinueBtn_Click; for example, 42 becomes "Download
        /// progress  42%" with two spaces.
        /// </summary>
        const string progressFormat = "Download progress  {0}%";
        const string slideShowImageIndexUrl = "http://www.vendor.example/Installer/SildeShow/imagesList.txt";

        protected FloatingFormCap floatCap;

        /// <summary>
        /// Tracks which of the quick and advanced boxes is selected. It is passed by ref to the
        /// grouping helper and must start out matching the designer, where quick is checked.
        /// </summary>
        DesignedCheckBox mainSettingsSelectedCheckBox;
        DesignedCheckBox langSettingsSelectedCheckBox;
        PictureBox langSelectedPictureBox;
        FetchBackgroundWorker backgroundWorker;
        /// <summary>
        /// Always the inverse of xpMode. CreateParams reads it, so it has to be set before the
        /// window handle is created.
        /// </summary>
        bool useComposit;
        bool xpMode;
        /// <summary>
        /// High-water mark that keeps the shown progress from moving backwards. It is reset to 0
        /// each time a download starts.
        /// </summary>
        int lastReportedPrecentage = 0;
        /// <summary>
        /// Set just after downloadVersion is called, and used to compute the "Download time" value.
        /// </summary>
        DateTime downloadStartTS;
        /// <summary>
        /// Once true, the failure page's retry button restarts the download directly instead of
        /// going back through the wizard.
        /// </summary>
        bool tosApproved = false;

        public InstallForm(VersionFetcher.VersionFetcher fetcher)
        {
            // Computed before InitializeComponent so that useComposit is correct whenever
            // CreateParams is first read.
            xpMode = WindowsVersion.IsWindowsXpOrOlder();
            useComposit = !xpMode;

            InitializeComponent();

            this.DoubleBuffered = !useComposit;

            backgroundWorker = new FetchBackgroundWorker(fetcher, this);

            remoteSlideshowPictureBox1.initAsyc(slideShowImageIndexUrl);

            this.DoubleBuffered = true;
            // The designer leaves the panel's double buffering off; it is switched on here at
            // runtime.
            multiPanel1.useDoubleBuffer = true;

            floatCap = new FloatingFormCap(this, null);

            // Every page held by multiPanel1 is registered with floatCap's location tracking.
            foreach (Control c in multiPanel1.Controls)
                floatCap.manageLocationTrack(c);

            // The designer leaves AdvancedSettingsPage selected, so the wizard is reset to the
            // welcome page here. The trackers below are seeded to the designer defaults: quick
            // checked, English checked, and the English marker visible.
            multiPanel1.SelectedPage = WelcomePage;
            mainSettingsSelectedCheckBox = quickSettingsCheckBox;
            langSettingsSelectedCheckBox = englishCheckBox;
            langSelectedPictureBox = englishPictureBox;

            // After the form is first shown, it is activated, raised, and brought to the
            // foreground through the Win32 call.
            this.Shown += (object s, EventArgs e) =>
                {
                    Activate();
                    this.BringToFront();
                    SetForegroundWindow(this.Handle);
                };
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // The composited extended style is added only when not in XP mode.
                CreateParams cp = base.CreateParams;

                if (useComposit)
                {
                    cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
                }
                return cp;
            }
        }

        /// <summary>
        /// Ignores duplicate or lower values. For example, reports of 10, 10, 7 and 25 change the
        /// label only for 10 and 25. Each accepted value also updates the taskbar and the
        /// slideshow.
        /// </summary>
        public void updateProgress(int ProgressPercentage)
        {
            if (this.IsDisposed)
                return;

            // When called off the UI thread, the call is queued and this method returns at once.
            // The queued call runs the IsDisposed check again.
            if (this.InvokeRequired)
            {
                Action a = () => { updateProgress(ProgressPercentage); };
                BeginInvoke(a);
                return;
            }

            if (lastReportedPrecentage >= ProgressPercentage)
                return;

            lastReportedPrecentage = ProgressPercentage;
            progressLabel.Text = string.Format(progressFormat, ProgressPercentage);
            updateTaskBarProgress(ProgressPercentage);
            remoteSlideshowPictureBox1.reportProgress(ProgressPercentage);
        }

        /// <summary>
        /// Clears taskbar progress (which flashes the window) and switches to the failure page.
        /// </summary>
        public void reportError()
        {
            if (this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                Action a = () => { reportError(); };
                BeginInvoke(a);
                return;
            }

            finalizeTaskBarProgress();
            multiPanel1.SelectedPage = failurePage;
        }

        /// <summary>
        /// Only clears the taskbar progress; the current page is left as it is.
        /// </summary>
        public void reportCancelCompleted()
        {
            if (this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                Action a = () => { reportCancelCompleted(); };
                BeginInvoke(a);
                return;
            }

            finalizeTaskBarProgress();
        }

        /// <summary>
        /// Order: clear the taskbar, write the config, add the startup link only when its box is
        /// checked, then show the done page.
        /// </summary>
        public void reportDownloadCompleted(string installedVersion)
        {
            if (this.IsDisposed)
                return;

            if (this.InvokeRequired)
            {
                Action a = () => { reportDownloadCompleted(installedVersion); };
                BeginInvoke(a);
                return;
            }

            finalizeTaskBarProgress();

            generateInstallConfig(installedVersion);

            if (launchAtStartupCheckBox.Checked)
                InstallerServices.configureStartupLink(true);

            multiPanel1.SelectedPage = donePage;
        }

        /// <summary>
        /// Checks the languages in a fixed order and returns the first checked one. If none of
        /// these five is checked, it falls back to "English".
        /// </summary>
        private string getSelectedLanguage()
        {
            if (spanishCheckBox.Checked)
                return "Spanish";

            if (russianCheckBox.Checked)
                return "Russian";

            if (germanCheckBox.Checked)
                return "German";

            if (dutchCheckBox.Checked)
                return "Dutch";

            if (hebrewCheckBox.Checked)
                return "Hebrew";

            return "English";
        }

        private void generateInstallConfig(string version)
        {
            // This call sits outside the try, so an exception from it is not caught here and
            // propagates to reportDownloadCompleted. Failures inside the try go to
            // handleQuietException instead.
            VersionFetcher.VersionFetcher.updateInstallConfigVersion(version);
            try
            {
                XmlProfile installConfig = new XmlProfile(VersionFetcher.VersionFetcher.installConfigPath);
                installConfig.SetValue("Installion configuartion", "Language", getSelectedLanguage());

                // In XP mode all three association values are written as false, whatever the
                // checkboxes show.
                installConfig.SetValue("Installion configuartion", "Associate zip files", !xpMode && compressedFilesCheckBox.Checked);
                installConfig.SetValue("Installion configuartion", "Associate burn files", !xpMode && mediaBurnCheckBox.Checked);
                installConfig.SetValue("Installion configuartion", "Associate torrents files", !xpMode && torrentsCheckBox.Checked);

                installConfig.SetValue("Installion info", "Installer exe path", Assembly.GetEntryAssembly().Location);
                installConfig.SetValue("Installion info", "Installer service only param", "servicesOnly");
                // Whole seconds since downloadStartTS, truncated; for example, 95.7 s is stored as
                // 95.
                installConfig.SetValue("Installion info", "Download time", (int)DateTime.Now.Subtract(downloadStartTS).TotalSeconds);
            }
            catch (Exception e)
            {
                ErrorHandler.handleQuietException(e);
            }
        }

        /// <summary>
        /// On the done page this acts as finish and closes with OK. Anywhere else the user must
        /// confirm before the form closes with Abort.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            if (multiPanel1.SelectedPage == donePage)
                activateBtn_Click(sender, e);
            else
            {
                if (MessageBox.Show("Do you want to abort the installation?", "Garderix Installer", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                if (multiPanel1.SelectedPage == downloadPage)
                {
                    backgroundWorker.cancelDownload();
                    // Blocks the UI thread for 500 ms after the cancel request and before closing,
                    // so no queued BeginInvoke callbacks run during that time.
                    Thread.Sleep(500);
                }
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }

        }

        private void minimizeBtn_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void welcomeContinueBtn_Click(object sender, EventArgs e)
        {
            // XP mode skips the main and advanced settings pages.
            multiPanel1.SelectedPage = (xpMode ? LanguageSelectionPage : MainSettingPage);
        }

        private void welcomeCancelBtn_Click(object sender, EventArgs e)
        {
            closeBtn_Click(sender, e);
        }

        private void mainSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The shared helper gets the tracker by ref, so the tracker may be replaced by the
            // clicked box.
            DesignedCheckBox.grouped_CheckedChanged(sender, e, ref mainSettingsSelectedCheckBox);
        }

        private void mainSettingsBackBtn_Click(object sender, EventArgs e)
        {
            multiPanel1.SelectedPage = WelcomePage;
        }

        private void mainSettingsContinueBtn_Click(object sender, EventArgs e)
        {
            // Quick goes straight to language selection; advanced goes to the options page first.
            multiPanel1.SelectedPage = quickSettingsCheckBox.Checked ? LanguageSelectionPage : AdvancedSettingsPage;
        }

        private void advancedSettingsBackBtn_Click(object sender, EventArgs e)
        {
            multiPanel1.SelectedPage = MainSettingPage;
        }

        private void advancedSettingsContinueBtn_Click(object sender, EventArgs e)
        {
            multiPanel1.SelectedPage = LanguageSelectionPage;
        }

        private void langSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            DesignedCheckBox.grouped_CheckedChanged(sender, e, ref langSettingsSelectedCheckBox);

            // Hides the old marker, picks the marker that matches the new tracker, and shows it.
            // If no box matches, the old marker is shown again.
            langSelectedPictureBox.Visible = false;
            if (langSettingsSelectedCheckBox == englishCheckBox)
                langSelectedPictureBox = englishPictureBox;
            else if (langSettingsSelectedCheckBox == spanishCheckBox)
                langSelectedPictureBox = spanishPictureBox;
            else if (langSettingsSelectedCheckBox == russianCheckBox)
                langSelectedPictureBox = russianPictureBox;
            else if (langSettingsSelectedCheckBox == germanCheckBox)
                langSelectedPictureBox = germanPictureBox;
            else if (langSettingsSelectedCheckBox == dutchCheckBox)
                langSelectedPictureBox = dutchPictureBox;
            else if (langSettingsSelectedCheckBox == hebrewCheckBox)
                langSelectedPictureBox = hebrewPictureBox;
            langSelectedPictureBox.Visible = true;
        }

        private void langSettingsBackBtn_Click(object sender, EventArgs e)
        {
            // Goes back along the same route used going forward: welcome in XP mode, otherwise the
            // main or advanced settings page, depending on the quick box.
            if (xpMode)
                multiPanel1.SelectedPage = WelcomePage;
            else
                multiPanel1.SelectedPage = quickSettingsCheckBox.Checked ? MainSettingPage : AdvancedSettingsPage;
        }

        private void langSettingsContinueBtn_Click(object sender, EventArgs e)
        {
            multiPanel1.SelectedPage = tosPage;
        }

        private void tosBackBtn_Click(object sender, EventArgs e)
        {
            multiPanel1.SelectedPage = LanguageSelectionPage;
        }

        /// <summary>
        /// Also the retry entry point. The label and high-water mark are reset so a new attempt
        /// shows progress from 0.
        /// </summary>
        private void tosContinueBtn_Click(object sender, EventArgs e)
        {
            tosApproved = true;
            multiPanel1.SelectedPage = downloadPage;
            progressLabel.Text = string.Format(progressFormat, 0);
            lastReportedPrecentage = 0;

            initTaskBarProgress();
            backgroundWorker.downloadVersion();
            downloadStartTS = DateTime.Now;
        }

        #region common
        public void initTaskBarProgress()
        {
            // The taskbar helpers do nothing when the platform does not support taskbar progress
            // or the form is not shown in the taskbar.
            if (!TaskbarManager.IsPlatformSupported || !ShowInTaskbar)
                return;

            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal);
        }

        public void finalizeTaskBarProgress()
        {
            if (!TaskbarManager.IsPlatformSupported || !ShowInTaskbar)
                return;

            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
            // Flashes the window after clearing the progress state, both on success and on
            // failure.
            FlashWindow.Flash(this);
        }

        public void updateTaskBarProgress(int precentage)
        {
            if (!TaskbarManager.IsPlatformSupported || !ShowInTaskbar)
                return;

            // The value is out of 100, so a percentage maps directly.
            TaskbarManager.Instance.SetProgressValue(precentage, 100);
        }
        #endregion common

        #region unique

        private void tosLinkBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the URL through the shell; any exception is ignored.
                Process.Start("http://www.vendor.example/misc/TOS/");
            }
            catch
            {

            }
        }

        private void activateBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void failureCancelBtn_Click(object sender, EventArgs e)
        {
            closeBtn_Click(sender, e);
        }

        /// <summary>
        /// Before the terms are accepted, this goes back to the welcome page through
        /// mainSettingsBackBtn_Click.
        /// </summary>
        private void failureRetrylBtn_Click(object sender, EventArgs e)
        {
            if (tosApproved)
                tosContinueBtn_Click(sender, e);
            else
                mainSettingsBackBtn_Click(sender, e);
        }

        #endregion unique

        /// <summary>
        /// Covers the 380x202 area of the failure page and opens the contact link; any exception is
        /// ignored.
        /// </summary>
        private void transparentButton1_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://vendor.example/?click=contactButton");
            }
            catch
            {

            }
        }

        #region checkboxes label handlers

        /// <summary>
        /// Large transparent buttons over the artwork forward their clicks to the small checkbox
        /// through performClick, so a click on the image acts like a click on the box.
        /// </summary>
        private void launchAtStartupCheckBox_Click(object sender, EventArgs e)
        {
            launchAtStartupCheckBox.performClick();
        }

        private void compressedFilesCheckBox_Click(object sender, EventArgs e)
        {
            compressedFilesCheckBox.performClick();
        }

        private void torrentFilesCheckBox_Click(object sender, EventArgs e)
        {
            torrentsCheckBox.performClick();
        }

        private void mediaBurnCheckBox_Click(object sender, EventArgs e)
        {
            mediaBurnCheckBox.performClick();
        }

        private void quickSettingsCheckBox_Click(object sender, EventArgs e)
        {
            quickSettingsCheckBox.performClick();
        }

        private void advancedSettingsCheckBox_Click(object sender, EventArgs e)
        {
            advancedSettingsCheckBox.performClick();
        }

        /// <summary>
        /// Buttons 12 to 17 sit left to right at designer X 38, 197, 359, 520, 677 and 835. They
        /// map in that order to English, Spanish, Russian, German, Dutch and Hebrew.
        /// </summary>
        private void transparentButton12_Click(object sender, EventArgs e)
        {
            englishCheckBox.performClick();
        }

        private void transparentButton13_Click(object sender, EventArgs e)
        {
            spanishCheckBox.performClick();
        }

        private void transparentButton14_Click(object sender, EventArgs e)
        {
            russianCheckBox.performClick();
        }

        private void transparentButton15_Click(object sender, EventArgs e)
        {
            germanCheckBox.performClick();
        }

        private void transparentButton16_Click(object sender, EventArgs e)
        {
            dutchCheckBox.performClick();
        }

        private void transparentButton17_Click(object sender, EventArgs e)
        {
            hebrewCheckBox.performClick();
        }
        #endregion checkboxes label handlers

        #region WinAPI
        /// <summary>
        /// Win32 import used by the Shown handler to bring the borderless form to the foreground.
        /// </summary>
        [DllImport("user32")]
        public static extern int SetForegroundWindow(IntPtr hwnd);
        #endregion WinAPI
    }
}
