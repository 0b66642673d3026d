/*
 * Base class for the test classes. xUnit makes a new instance per test, so each test gets a fresh
 * temporary Root holding its site and data folders, which Dispose deletes afterwards. One HTTP
 * listener for the whole run plays the web: it serves published files for two known hosts from the
 * current test's site folder, records the paths asked for, and echoes every other request. The
 * listener, site folder, default proxy and Program.local_installer are shared statics, which is
 * why the assembly disables parallel test runs.
 */
using AMS.Profile;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Downloader.Tests
{
    /// <summary>
    /// Each test gets its own data folder (XDG_DATA_HOME, which Mono's LocalApplicationData
    /// follows) and its own publish location, written by stubs/publish and served by an
    /// HttpListener that the web requests reach as their proxy, so the code's URLs stay as they are.
    /// Any other host gets its method, query and body echoed back.
    /// </summary>
    public class PublishLocation : IDisposable
    {
        /// <summary>
        /// Started by the static initializer before any test constructor runs; it also sets Port.
        /// </summary>
        private static readonly HttpListener listener = startListener();
        /// <summary>
        /// Replaced by each test's constructor, so only the current test's site is served.
        /// </summary>
        private static string siteFolder;
        /// <summary>
        /// Unescaped paths asked of the two site hosts, in arrival order. Answers run on pool
        /// threads, so every access locks the list.
        /// </summary>
        private static readonly List<string> requests = new List<string>();

        public static readonly string RepoRoot = findRepoRoot();
        public static int Port { get; private set; }
        /// <summary>
        /// Unique per instance, so a folder left behind by one test never meets another.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "downloader-tests-" + Guid.NewGuid().ToString("N"));

        public PublishLocation()
        {
            siteFolder = Path.Combine(Root, "site");
            Directory.CreateDirectory(siteFolder);
            // The program's data goes under Root/data for any path looked up from here on.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // Web requests that use the default proxy reach the listener with their original URL
            // and host.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
            // Drops an installer registered by an earlier test, along with its recorded requests.
            Program.local_installer = null;
            ClearRequests();
        }

        public string VersionFolder(string version)
        {
            return Path.Combine(siteFolder, "app/win/batch5/Garderix/Application Files/Garderix_" + version.Replace('.', '_'));
        }

        public void Publish(string version)
        {
            // STUB_SITE tells the publish script which site folder to write.
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.Combine(RepoRoot, "stubs/publish") + " " + version);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["STUB_SITE"] = siteFolder;
            using (Process process = Process.Start(info))
            {
                // Output is drained before waiting, so a full pipe can't stall the script; a
                // non-zero exit fails the test.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        public static string[] Requests()
        {
            lock (requests)
            {
                return requests.ToArray();
            }
        }

        public static void ClearRequests()
        {
            lock (requests)
            {
                requests.Clear();
            }
        }

        /// <summary>
        /// Null when the file, section or entry is missing.
        /// </summary>
        public static string InfoValue(string path, string section, string entry)
        {
            return new XmlProfile(path).GetValue(section, entry, null);
        }

        /// <summary>
        /// Polls every 50 ms, pumping Windows Forms messages in between. Once the limit passes, the
        /// check fails with "timed out"; a condition already true returns at once.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            Program.local_installer = null;
            try
            {
                // If files are still held open, deletion fails quietly and the folder stays.
                Directory.Delete(Root, true);
            }
            catch { }
        }

        /// <summary>
        /// Walks up from the test assembly's folder to the one holding Downloader.sln. If none
        /// exists, GetDirectoryName eventually gives null and Path.Combine throws.
        /// </summary>
        private static string findRepoRoot()
        {
            string folder = Path.GetDirectoryName(typeof(PublishLocation).Assembly.Location);
            while (!File.Exists(Path.Combine(folder, "Downloader.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }

        private static HttpListener startListener()
        {
            // Tries ports from 18765 upward until one starts, leaving Port set to the one in use.
            for (Port = 18765; ; Port++)
            {
                HttpListener candidate = new HttpListener();
                // The wildcard prefix accepts any host name, so proxied requests for any host
                // arrive here.
                candidate.Prefixes.Add("http://*:" + Port + "/");
                try
                {
                    candidate.Start();
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    // Mono's answer when another process holds the port.
                    continue;
                }
                // A background thread, so the endless accept loop can't keep the process alive.
                new Thread(() => serve(candidate)) { IsBackground = true }.Start();
                return candidate;
            }
        }

        private static void serve(HttpListener server)
        {
            while (true)
            {
                HttpListenerContext context = server.GetContext();
                // Answering on a pool thread keeps a slow answer from delaying the next accept.
                ThreadPool.QueueUserWorkItem(delegate { answer(context); });
            }
        }

        private static void answer(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            string hostFolder = url.Host == "app.launcher.example" ? "app" : url.Host == "www.vendor.example" ? "slideshow" : null;
            byte[] body;
            if (hostFolder == null)
            {
                string sent = new StreamReader(context.Request.InputStream).ReadToEnd();
                // For example, a GET of /echo?a=1 gives "GET ?a=1 ", with a trailing space for the
                // empty body.
                body = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + url.Query + " " + sent);
            }
            else
            {
                lock (requests)
                {
                    requests.Add(Uri.UnescapeDataString(url.AbsolutePath));
                }
                // The absolute path starts with a slash and is appended, not combined. Unescaping
                // maps Application%20Files to the folder Application Files.
                string path = Path.Combine(siteFolder, hostFolder) + Uri.UnescapeDataString(url.AbsolutePath);
                body = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            using (HttpListenerResponse response = context.Response)
            {
                if (body == null)
                {
                    // A missing file gives 404 with no body; disposing the response still sends
                    // it.
                    response.StatusCode = 404;
                    return;
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }
    }
}
