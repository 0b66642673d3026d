// Stand-in for the installed application Garderix (the real app is not available here).
// Appends "<assembly version> <args>" to Garderix.log next to its exe, then exits.
// stubs/publish compiles it together with a generated file holding the AssemblyVersion.
using System;
using System.IO;
using System.Reflection;

static class GarderixApp
{
    static void Main(string[] args)
    {
        Assembly asm = Assembly.GetExecutingAssembly();
        string dir = Path.GetDirectoryName(Path.GetFullPath(asm.Location));
        string line = asm.GetName().Version + " " + string.Join(" ", args);
        File.AppendAllText(Path.Combine(dir, "Garderix.log"), line + Environment.NewLine);
    }
}
