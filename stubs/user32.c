/* Stand-in for the user32 functions that Downloader P/Invokes, for Mono on a machine without
   Windows: there is no window manager to ask here, so each call reports success. */

int SetForegroundWindow(void *hwnd)
{
    (void)hwnd;
    return 1;
}

int FlashWindowEx(void *pfwi)
{
    (void)pfwi;
    return 1;
}
