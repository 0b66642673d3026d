using System;
using Downloader.Tools;

namespace Downloader.VersionFetcher
{
	/// <summary>
	/// An empty shell that can be derived by more intelligent notifiers.
	/// </summary>
	public class EmptyUpdateNotifier : IUpdateNotifier
	{
		/// <summary>
		/// Occurs when progress is changed.
		/// </summary>
		public event EventHandler<DownloadProgress> ProgressChanged;

		/// <summary>
		/// Occurs when cancelled.
		/// </summary>
		public event EventHandler<EventArgs> Cancelled;

		/// <summary>
		/// Occurs when an error occurs.
		/// </summary>
		public event EventHandler<ExceptionEventArgs> Error;

		/// <summary>
		/// completedUpdateSize counts bytes of fully downloaded files only. totalUpdateSize stays 0
		/// until NotifyTotalUpdateSize is called.
		/// </summary>
		long completedUpdateSize = 0;
		long totalUpdateSize = 0;

		/// <summary>
		/// Called to notify that the version information check is taking place (not compatible versions are discarded already).
		/// </summary>
		public void BeginVersionCheck() { }

		/// <summary>
		/// Called to notify whether a pending version with a greater build number exists (and all conditions on this version for applying are met).
		/// </summary>
		/// <param name="updatePending">true if a pending update is available and should be offerd; otherwise, false.</param>
		public void EndVersionCheck(bool updatePending) { }

		/// <summary>
		/// Called before a new file is downloaded from the network.
		/// </summary>
		/// <param name="downloadUri">The download URI.</param>
		/// <param name="size">The size (in bytes).</param>
		public void BeginFileDownload(Uri downloadUri, long size) { }

		/// <summary>
		/// Called when a file has been downloaded from the network.
		/// </summary>
		/// <param name="downloadUri">The download URI.</param>
		/// <param name="size">The size (in bytes).</param>
		public void EndFileDownload(Uri downloadUri, long size)
		{
			// Bytes are added only once a file finishes. The file in progress is counted through
			// args.BytesReceived in getTotalProgressPercentage.
			completedUpdateSize += size;
		}

		/// <summary>
		/// Called before the update process will begin.
		/// </summary>
		public void BeginUpdate()
		{
			// Only the completed count is reset. The total keeps its last value until
			// NotifyTotalUpdateSize is called again.
			completedUpdateSize = 0;
		}

		/// <summary>
		/// Called after the update process has completed.
		/// </summary>
		public void EndUpdate() { }

		/// <summary>
		/// Called to confirm whether downloading the update should really begin.
		/// </summary>
		/// <returns><c>true</c> if downloading the update should proceed, otherwise <c>false</c>.</returns>
		public bool ConfirmDoUpdate()
		{
			// This base always lets the download proceed.
			return true;
		}

		/// <summary>
		/// Called before the update is applied.
		/// </summary>
		/// <param name="filePath">The path of the file to apply.</param>
		public void BeginFileSave(string filePath) { }

		/// <summary>
		/// Called after the update was applied.
		/// </summary>
		/// <param name="filePath">The path of the file that was applied.</param>
		public void EndFileSave(string filePath) { }

		/// <summary>
		/// Called when the total size of the update has been calculated.
		/// </summary>
		/// <param name="size">The total size (in bytes).</param>
		public void NotifyTotalUpdateSize(long size)
		{
			totalUpdateSize = size;
		}

		/// <summary>
		/// Called when an error occurs.
		/// </summary>
		/// <param name="ex">The ex.</param>
		public void NotifyException(Exception ex) { }

		/// <summary>
		/// Called when the progress has changed.
		/// </summary>
		/// <param name="args">The <see cref="DownloadProgress"/> instance containing the event data.</param>
		public virtual void OnProgressChanged(DownloadProgress args)
		{
			// The event is raised only when there are subscribers. This method is virtual so
			// derived notifiers can hook progress.
			if (ProgressChanged != null) ProgressChanged(this, args);
		}

		/// <summary>
		/// Called when the update process has been cancelled.
		/// </summary>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		public void OnCancelled(EventArgs args)
		{
			if (Cancelled != null) Cancelled(this, args);
		}

		/// <summary>
		/// Called when an error has occured.
		/// </summary>
		/// <param name="args">The <see cref="ExceptionEventArgs"/> instance containing the event data.</param>
		public virtual void OnError(ExceptionEventArgs args)
		{
			if (Error != null) Error(this, args);
		}

		/// <summary>
		/// Calculates the total progress percentage.
		/// </summary>
		/// <param name="args">The <see cref="DownloadProgress"/> instance containing the event data.</param>
		/// <returns>The total percentage.</returns>
		public int getTotalProgressPercentage(DownloadProgress args)
		{
			// Returns 0 instead of dividing by zero while no total is known.
			if (totalUpdateSize <= 0) return 0;

			// Multiplying by 100 before dividing keeps precision in long arithmetic, and the cast
			// truncates. Example: completed 300 + received 50 of total 1000 gives 35.
			int percentage = (int)(((completedUpdateSize + args.BytesReceived) * 100) / totalUpdateSize);
			// Writes a log line on every call.
			DebugLog.writeLine("ProgressPercentage: " + percentage + "% BytesReceived: " +
				args.BytesReceived + " completedUpdateSize: " + completedUpdateSize);
			return percentage;
		}
	}
}
