/*
 * Maps Environment.OSVersion to an ordered WindowsVersionLevel and answers "this version or later"
 * questions by comparing levels. Every helper re-runs detection, and nothing is cached.
 */
using System;

public static class WindowsVersion
{
    /// <summary>
    /// The helpers compare these members by value, so values must stay in ascending release
    /// order.
    /// </summary>
    public enum WindowsVersionLevel
    {
        Unsupported = 0,
        XP = 1,
        VistaPrevious = 2,
        Win7 = 3,
        Win8 = 4,
        Win8Plus = 5
    }

    public static WindowsVersionLevel GetWindowsVersion()
    {
        return DetectWindowsVersion();
    }
    public static bool IsWindowsXpOrLater()
    {
        return GetWindowsVersion() >= WindowsVersionLevel.XP;
    }
    public static bool IsWindowsXpOrOlder()
    {
        // Unsupported sorts below VistaPrevious, so an unrecognized or non-NT system also counts
        // as XP or older.
        return GetWindowsVersion() < WindowsVersionLevel.VistaPrevious;
    }
    public static bool IsWindowsVistaOrLater()
    {
        return GetWindowsVersion() >= WindowsVersionLevel.VistaPrevious;
    }
    public static bool IsWindows7OrLater()
    {
        return GetWindowsVersion() >= WindowsVersionLevel.Win7;
    }

    public static WindowsVersionLevel DetectWindowsVersion()
    {
        OperatingSystem anOperatingSystem = Environment.OSVersion;
        // Non-NT platforms and NT majors below 5 are rejected before the version switch.
        if ((anOperatingSystem.Platform != PlatformID.Win32NT) || (anOperatingSystem.Version.Major < 5)) { return WindowsVersionLevel.Unsupported; }

        //https://msdn.microsoft.com/en-us/library/windows/desktop/ms724832(v=vs.85).aspx
        int majorVersion = anOperatingSystem.Version.Major;
        switch (majorVersion)
        {
            case 5:
                {
                    // Only 5.1 maps to XP; 5.0 and 5.2 return Unsupported.
                    if (anOperatingSystem.Version.Minor != 1) { return WindowsVersionLevel.Unsupported; }
                    return WindowsVersionLevel.XP;
                }
            case 6:
                {
                    switch (anOperatingSystem.Version.Minor)
                    {
                        case 0: { return WindowsVersionLevel.VistaPrevious; }  //Windows Vista	6.0
                        case 1: { return WindowsVersionLevel.Win7; } //Windows 7	6.1
                        case 2: { return WindowsVersionLevel.Win8; } //Windows 8	6.2
                    }
                    // Minors above 2, such as 6.3, leave the inner switch here and fall through to
                    // Win8Plus.
                    break;
                }
        }

        // Reached for any major above 6 and for 6.3 upward, so all later releases share this one
        // level.
        return WindowsVersionLevel.Win8Plus;
    }
}
