/*
 * Starts the fetcher's new-install download on a background thread and turns the outcome into one
 * of three form calls: an error, a cancel when fetchNewInstall returns null, or completion with
 * the version string. Progress events are passed to the form as a total percentage computed by the
 * notifier, and cancelDownload asks the fetcher to stop.
 */
using Downloader.Tools;
using Downloader.VersionFetcher;
using System;
using System.Threading;

namespace Downloader.UI
{
    /// <summary>
    /// Runs the wizard's download off the UI thread and reports its end to the form.
    /// </summary>
    public class FetchBackgroundWorker
    {
        private VersionFetcher.VersionFetcher fetcher;
        private InstallForm form;

        public FetchBackgroundWorker(VersionFetcher.VersionFetcher fetcher, InstallForm form)
        {
            this.fetcher = fetcher;
            this.form = form;
        }

        public void downloadVersion()
        {
            EmptyUpdateNotifier notifier = new EmptyUpdateNotifier();
            notifier.ProgressChanged += (object sender, DownloadProgress args) =>
            {
                // This handler runs on the download thread, not on the UI thread.
                form.updateProgress(notifier.getTotalProgressPercentage(args));
            };
            Thread thread = new Thread(() =>
            {
                string version;
                try
                {
                    version = fetcher.fetchNewInstall(notifier);
                }
                catch (Exception ex)
                {
                    ErrorHandler.handleQuietException(ex);
                    form.reportError();
                    return;
                }
                if (version == null)
                {
                    form.reportCancelCompleted();
                }
                else
                {
                    form.reportDownloadCompleted(version);
                }
            });
            // As a background thread it does not keep the process alive if the form closes during
            // a download.
            thread.IsBackground = true;
            thread.Start();
        }

        public void cancelDownload()
        {
            fetcher.cancel();
        }
    }
}
