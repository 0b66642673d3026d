/*
 * Shows a slideshow of remote images whose pacing follows a progress percentage. initAsyc fetches
 * an index text file with one image URL per line, and the first image is requested when it
 * arrives. Later calls to reportProgress decide when to request the next image. Each finished
 * image is decoded on the UI thread and handed to slide, and the time and percentage at which it
 * appeared drive the next swap decision. A single web client serves the index and every image
 * download.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Drawing;
using Downloader.Tools;
using System.IO;

namespace Downloader.UI
{
    public class RemoteSlideshowPictureBox : ImageSilder
    {
        private const int minimalTimeBetweenImageSwaps = 8000; //ms
        private const int maximalTimeBetweenImageSwaps = 16000; //ms
        
        private ResilientWebClient webClient;
        private string[] imagesUrls;
        private int currentImageIndex;

        private int currrentPercentage;
        private DateTime lastImageSetTimestamp;
        private int lastImageSetPercentage;
        
        private double displayLenInPercentage;

        public void initAsyc(string indexFileUrl)
        {
            currrentPercentage = 0;
            lastImageSetTimestamp = DateTime.Now;
            lastImageSetPercentage = 0;
            webClient = new ResilientWebClient();
            webClient.DownloadStringCompleted += client_DownloadStringCompleted;
            webClient.DownloadDataCompleted += client_DownloadDataCompleted;
            webClient.DownloadStringAsync(new Uri(indexFileUrl));
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
                return;
            // Splitting on both CR and LF with empty entries removed accepts either line ending
            // and skips blank lines.
            imagesUrls = e.Result.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (imagesUrls.Length == 0)
                return;
            // Each image gets an equal share of the 0 to 100 range; for example, 4 URLs give 25
            // percent per image.
            displayLenInPercentage = 100.0/imagesUrls.Length;
            // Starting at the last index makes the modulo step in displayNextImage wrap to index 0
            // for the first image.
            currentImageIndex = imagesUrls.Length - 1;
            displayNextImage();
        }

        public void reportProgress(int percentage)
        {
            currrentPercentage = percentage;
            // No swap happens within 8000 ms of the previous one, whatever the progress.
            if (imagesUrls == null || imagesUrls.Length == 0 || DateTime.Now.Subtract(lastImageSetTimestamp).TotalMilliseconds < minimalTimeBetweenImageSwaps)
                return;
            // The share is truncated, so with 3 images 33.33 becomes 33. An image set at 10
            // percent is then replaced once progress reaches 43, or after 16000 ms regardless of
            // progress.
            int displayedWedgeThreshold = lastImageSetPercentage + (int)displayLenInPercentage;
            if (displayedWedgeThreshold <= percentage || DateTime.Now.Subtract(lastImageSetTimestamp).TotalMilliseconds > maximalTimeBetweenImageSwaps)
                displayNextImage();
        }

        public void displayNextImage()
        {
            // Skips rather than starting a second request on the shared client; a later progress
            // report tries again.
            if (webClient.IsBusy)
                return;
            currentImageIndex = (currentImageIndex + 1) % imagesUrls.Length;
            webClient.DownloadDataAsync(new Uri(imagesUrls[currentImageIndex]));
        }

        private void client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null || this.IsDisposed)
                return;
            try
            {
                // Completion can arrive off the UI thread, so the handler re-runs itself on the
                // control's thread with the same arguments.
                if (this.InvokeRequired)
                {
                    this.Invoke((Action)(() =>
                    {
                        client_DownloadDataCompleted(sender, e);
                    }));
                    return;
                }

                Image newImage = byteArrayToImage(e.Result);
                slide(newImage, false);
                // These values are set only after the image is shown, so a failed download or
                // decode, which the empty catch swallows, keeps the previous swap point.
                lastImageSetTimestamp = DateTime.Now;
                lastImageSetPercentage = currrentPercentage;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The MemoryStream stays open because GDI+ needs the source stream for the whole lifetime
        /// of the image.
        /// </summary>
        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            return Image.FromStream(new MemoryStream(byteArrayIn));
        }
    }
}
