// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (no package registry serves it). There is no
// Windows taskbar here: the platform check follows the real rule (Windows NT 6.1 or later), so the
// program never calls the progress methods, which have no taskbar button to draw on.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager instance = new TaskbarManager();

        public static TaskbarManager Instance
        {
            get { return instance; }
        }

        public static bool IsPlatformSupported
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 1);
            }
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
        }
    }
}
