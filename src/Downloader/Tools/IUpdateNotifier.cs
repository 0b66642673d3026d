/*
 * Callbacks through which FileDownloader reports a file: BeginFileDownload with the manifest size,
 * OnProgressChanged per chunk with the bytes so far, then EndFileDownload with the final count. An
 * already intact file gets EndFileDownload and a zero progress only.
 */
using System;

namespace Downloader.Tools
{
    public interface IUpdateNotifier
    {
        void NotifyTotalUpdateSize(long size);
        void BeginUpdate();
        void BeginFileDownload(Uri downloadUri, long size);
        void OnProgressChanged(DownloadProgress args);
        void EndFileDownload(Uri downloadUri, long size);
    }

    public class DownloadProgress : EventArgs
    {
        /// <summary>
        /// Bytes of the file in progress received so far.
        /// </summary>
        public long BytesReceived;

        public DownloadProgress(long bytesReceived)
        {
            BytesReceived = bytesReceived;
        }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception;

        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
