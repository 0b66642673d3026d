/*
 * Passes exceptions that should not interrupt the caller to LogReporter; the one-argument overload
 * does not wait for the report.
 */
using Downloader.Tools;
using System;

namespace Downloader.VersionFetcher
{
    public static class ErrorHandler
    {
        public static void handleQuietException(Exception e)
        {
            handleQuietException(e, false);
        }

        public static void handleQuietException(Exception e, bool waitForReport)
        {
            LogReporter.reportUnexpectedException(e, waitForReport);
        }
    }
}
