/*
 * Calls the Win32 FlashWindowEx through P/Invoke to draw attention to a form.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Downloader.UI
{
    public static class FlashWindow
    {
        private const uint FLASHW_ALL = 3;
        private const uint FLASHW_TIMERNOFG = 12;

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Flashes the window's taskbar button until the window comes to the front.
        /// </summary>
        public static bool Flash(Form form)
        {
            FLASHWINFO info = new FLASHWINFO();
            // The API requires cbSize to hold the struct's size. FLASHW_ALL flashes both the
            // caption and the taskbar button, TIMERNOFG keeps flashing until the window is in
            // front, and a zero dwTimeout uses the cursor blink rate.
            info.cbSize = (uint)Marshal.SizeOf(info);
            info.hwnd = form.Handle;
            info.dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG;
            info.uCount = uint.MaxValue;
            return FlashWindowEx(ref info);
        }
    }
}
