/*
 * Reads a manifest commandLine element's file and parameters, then launches that file from a given
 * folder with extra arguments appended after the parameters.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Downloader.VersionFetcher.Manifests
{
    /// <summary>
    /// The application manifest's entryPoint/commandLine.
    /// </summary>
    public class EntryPoint
    {
        private string file;
        private string parameters;

        public EntryPoint(XElement commandLine)
        {
            file = ManifestXml.attribute(commandLine, "file");
            // A null value becomes empty, which Run's filter then drops.
            parameters = ManifestXml.attribute(commandLine, "parameters") ?? string.Empty;
        }

        /// <summary>
        /// Starts the entry point in folder with the manifest's parameters followed by args.
        /// </summary>
        public void Run(string folder, string[] args)
        {
            // E.g. parameters "-x" and args {"a b", "c"} give -x "a b" c; empty pieces, including
            // empty parameters, leave no stray spaces.
            string arguments = string.Join(" ", new[] { parameters }.Concat(args.Select(arg => arg.Contains(" ") ? "\"" + arg + "\"" : arg)).Where(arg => arg != string.Empty));
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(folder, file), arguments);
            startInfo.WorkingDirectory = folder;
            startInfo.UseShellExecute = false;
            Process.Start(startInfo);
        }
    }
}
