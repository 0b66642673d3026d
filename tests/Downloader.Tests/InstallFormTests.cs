/*
 * Drives the installer wizard end to end. Each test builds a VersionFetcher and an InstallForm
 * over its own data and site folders, moves through the pages by raising Click on private controls
 * found by reflection, and reads back the selected page, labels and check boxes. Downloads run off
 * the UI thread, so tests wait for the target page with WaitFor, which also pumps the form's
 * messages. Results are checked in the install config, read through XmlProfile, and in the
 * deployed files.
 */
using Downloader.Services;
using Downloader.UI;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Downloader.Tests
{
    /// <summary>
    /// Drives the wizard under Xvfb: the transparent buttons are clicked through their Click
    /// events, as the designer wires them.
    /// </summary>
    public class InstallFormTests : PublishLocation
    {
        private readonly VersionFetcher.VersionFetcher fetcher;
        private readonly InstallForm form;

        public InstallFormTests()
        {
            // Keeps the startup shortcut inside the test's temporary folder, where the first test
            // later looks for it.
            InstallerServices.startupShortcutPath = Path.Combine(Root, "GarderixAppStartupLaunch.lnk");
            fetcher = new VersionFetcher.VersionFetcher();
            fetcher.initFetcher();
            form = new InstallForm(fetcher);
            form.Show();
        }

        private T field<T>(string name)
        {
            // Reads a private field by name. A wrong name makes GetField return null and the call
            // throw NullReferenceException, so these names must match the form's fields exactly.
            return (T)typeof(InstallForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void click(string button)
        {
            // Calls the protected Control.OnClick, which raises Click and runs the handlers the
            // designer attached, with no mouse or screen position needed.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field<Control>(button), new object[] { EventArgs.Empty });
        }

        private string page()
        {
            return field<MultiPanel>("multiPanel1").SelectedPage.Name;
        }

        private void startDownload()
        {
            // With xpMode left as the form sets it, the way is Welcome, Language, terms, and the
            // terms page's Continue starts the download.
            click("welcomeContinueBtn");
            click("langSettingsContinueBtn");
            click("tosContinueBtn");
            Assert.Equal("downloadPage", page());
        }

        [Fact]
        public void XpWizardInstallsWithTheChosenLanguage()
        {
            // Publishing first gives the download something to fetch; without it the wizard ends
            // on the failure page, as the retry test relies on.
            Publish("1.0.0.0");
            Assert.Equal("WelcomePage", page());
            click("welcomeContinueBtn");
            Assert.Equal("LanguageSelectionPage", page());
            click("langSettingsBackBtn");
            Assert.Equal("WelcomePage", page());
            click("welcomeContinueBtn");

            click("transparentButton13");
            field<DesignedCheckBox>("spanishCheckBox").performClick();
            Assert.True(field<DesignedCheckBox>("spanishCheckBox").Checked);
            Assert.False(field<DesignedCheckBox>("englishCheckBox").Checked);
            Assert.True(field<PictureBox>("spanishPictureBox").Visible);
            Assert.False(field<PictureBox>("englishPictureBox").Visible);

            click("langSettingsContinueBtn");
            Assert.Equal("tosPage", page());
            click("tosContinueBtn");
            // The download runs in the background. WaitFor pumps messages, so the form can process
            // its own page change.
            WaitFor(() => page() == "donePage", 60);
            Assert.Equal("Download progress  100%", field<Label>("progressLabel").Text);
            click("activateBtn");

            // Activating closes the wizard with OK. The section and entry names below must match,
            // letter for letter, what the program writes.
            Assert.Equal(DialogResult.OK, form.DialogResult);
            string config = VersionFetcher.VersionFetcher.installConfigPath;
            Assert.Equal("Spanish", InfoValue(config, "Installion configuartion", "Language"));
            Assert.Equal("False", InfoValue(config, "Installion configuartion", "Associate zip files"));
            Assert.Equal("1.0.0.0", InfoValue(config, "Version info", "Version"));
            // Batch 5 matches the batch5 folder in the published site path.
            Assert.Equal("5", InfoValue(config, "Version info", "batch"));
            Assert.True(File.Exists(Path.Combine(VersionFetcher.VersionFetcher.activeVersionPath, "Garderix.exe")));
            Assert.True(File.Exists(InstallerServices.startupShortcutPath));
        }

        [Fact]
        public void SettingsPagesOutsideXpModeAndBackRetraceTheWay()
        {
            // Turning off xpMode by reflection before the first click makes Welcome lead to the
            // main settings page.
            typeof(InstallForm).GetField("xpMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
            click("welcomeContinueBtn");
            Assert.Equal("MainSettingPage", page());
            field<DesignedCheckBox>("advancedSettingsCheckBox").performClick();
            Assert.False(field<DesignedCheckBox>("quickSettingsCheckBox").Checked);
            click("mainSettingsContinueBtn");
            Assert.Equal("AdvancedSettingsPage", page());
            click("transparentButton4");
            Assert.True(field<DesignedCheckBox>("mediaBurnCheckBox").Checked);
            click("advancedSettingsContinueBtn");
            Assert.Equal("LanguageSelectionPage", page());
            // Back goes to whichever settings page led here: first the advanced one, and later the
            // main one, after transparentButton8 and Continue skip the advanced page.
            click("langSettingsBackBtn");
            Assert.Equal("AdvancedSettingsPage", page());
            click("advancedSettingsBackBtn");
            click("transparentButton8");
            click("mainSettingsContinueBtn");
            Assert.Equal("LanguageSelectionPage", page());
            click("langSettingsBackBtn");
            Assert.Equal("MainSettingPage", page());
        }

        [Fact]
        public void ProgressNeverMovesBack()
        {
            // A smaller value after a larger one is ignored: 30 then 20 still shows 30%.
            form.updateProgress(30);
            form.updateProgress(20);
            Assert.Equal("Download progress  30%", field<Label>("progressLabel").Text);
        }

        [Fact]
        public void FailureThenRetryReachesDone()
        {
            // Nothing is published yet, so fetching fails and the wizard lands on the failure
            // page.
            startDownload();
            WaitFor(() => page() == "failurePage", 60);
            Publish("1.0.0.0");
            click("failureRetrylBtn");
            Assert.Equal("downloadPage", page());
            WaitFor(() => page() == "donePage", 60);
        }

        [Fact]
        public void CloseDuringDownloadCancelsIt()
        {
            startDownload();
            // A Windows Forms timer ticks on the UI thread and keeps ticking while a modal dialog
            // pumps messages, so it can answer whatever dialog the close button opens.
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += delegate
            {
                // The form list is copied first because answering a form closes it and changes
                // OpenForms. Every form except the wizard gets Yes.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open != form)
                    {
                        open.DialogResult = DialogResult.Yes;
                    }
                }
            };
            // Started before the click, which returns only after the opened dialog closes.
            answer.Start();
            click("closeBtn");
            answer.Stop();

            // A confirmed close ends the wizard with Abort and marks the fetcher canceled.
            Assert.Equal(DialogResult.Abort, form.DialogResult);
            Assert.True(fetcher.canceled);
        }
    }
}
