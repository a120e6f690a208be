/*
 * Tests App start-up through Guide by checking the root visual, the shown views, the in-memory
 * resource archive, the saved "ResourceURI" setting and text sent to the page. Each archive check
 * compares bytes with the packaged zip beside the test assembly. ArchiveServer serves that zip
 * over loopback HTTP and records each requested path. RunExample runs example.dll in a child
 * process whose data store is redirected by XDG_DATA_HOME. Several tests clear or read the shared
 * IsolatedStorageSettings.ApplicationSettings entry "ResourceURI".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading.Tasks;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start, and the three ways App finds the resource archive.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Reference bytes for every archive comparison, and the file ArchiveServer sends.
        /// </summary>
        private static readonly string PackagedArchive = Path.Combine(AppContext.BaseDirectory, "OutlookResources.zip");

        [Fact]
        public void PackagedStartShowsTheStartPage()
        {
            App app = Guide.StartPackaged();

            Assert.IsType<LoadingPresenter>(app.RootVisual);
            Assert.IsType<MainPage>(((LoadingPresenter)app.RootVisual).Content);
            // The current view must be the same instance that App holds under the name "HomeCtrl".
            Assert.Same(app.View<object>("HomeCtrl"), app.Current());
            // The loaded archive is held as a MemoryStream, and its bytes must equal the packaged
            // file exactly.
            Assert.Equal(File.ReadAllBytes(PackagedArchive), ((MemoryStream)ConfigManager.ResourceZIP.Stream).ToArray());
        }

        [Fact]
        public void DownloadedArchiveIsSavedAndLaterStartsUseIt()
        {
            using (var server = new ArchiveServer())
            {
                // With no saved setting, the first start can only find the archive through the
                // "ResourceZIP=" argument.
                IsolatedStorageSettings.ApplicationSettings.Remove("ResourceURI");

                App app = Guide.Start(server.Source, false, "ResourceZIP=res%2FOutlookResources.zip");
                // The value is saved still URL-encoded, with %2F kept as written.
                Assert.Equal("res%2FOutlookResources.zip", IsolatedStorageSettings.ApplicationSettings["ResourceURI"]);
                Assert.Equal(new[] { "/res/OutlookResources.zip" }, server.Requests);
                Assert.NotNull(app.Shown("HomeCtrl"));

                // No argument this time, yet a second request reaches the server, so the start
                // used the saved URI.
                app = Guide.Start(server.Source);
                Assert.Equal(2, server.Requests.Count);
                Assert.NotNull(app.Shown("HomeCtrl"));
            }
        }

        [Fact]
        public void StartWithNoArchiveEverSavedReportsToThePage()
        {
            IsolatedStorageSettings.ApplicationSettings.Remove("ResourceURI");
            // Console.Error is swapped for a StringWriter so that text written for the page can be
            // captured.
            TextWriter console = Console.Error;
            var page = new StringWriter();
            Console.SetError(page);
            try
            {
                App app = Guide.Start();
                Assert.Null(app.RootVisual);
                app.Do("show");
            }
            finally
            {
                // Restored in finally so later tests get the real stream even when an assertion
                // throws.
                Console.SetError(console);
            }
            Assert.StartsWith("[page] throw new Error(\"Unhandled Error in Silverlight Application The given key 'ResourceURI' was not present", page.ToString());
        }

        [Fact]
        public void InstallCopiesTheArchiveForAnOfflineStartAndUninstallRemovesIt()
        {
            // Child processes use their own "-oob" store, which RunExample passes through
            // XDG_DATA_HOME.
            string store = Guide.Store + "-oob";
            // Gives an empty array when the store directory does not exist yet, so the
            // Assert.Empty check after uninstall also passes when the directory is missing.
            Func<string[]> copies = () => Directory.Exists(store) ? Directory.GetFiles(store, "OutlookResources.zip", SearchOption.AllDirectories) : new string[0];

            RunExample(store, "install\n", "--oob", "ResourceZIP=OutlookResources.zip");
            Assert.Equal(File.ReadAllBytes(PackagedArchive), File.ReadAllBytes(Assert.Single(copies())));

            // Runs under "unshare -n", which gives the process a network namespace with no outside
            // network, so the home view must come from the installed copy.
            Assert.Contains("StackPanel HomeCtrl", RunExample(store, "", "unshare", "-n", "--oob"));

            RunExample(store, "uninstall\n", "--oob", "ResourceZIP=OutlookResources.zip");
            Assert.Empty(copies());

            App app = Guide.StartPackaged();
            // Install, uninstall and install again in one process must leave exactly one copy in
            // Guide.Store.
            app.Do("install", "uninstall", "install");
            Assert.Equal(File.ReadAllBytes(PackagedArchive), File.ReadAllBytes(Assert.Single(Directory.GetFiles(Guide.Store, "OutlookResources.zip", SearchOption.AllDirectories))));
            app.Do("uninstall");
        }

        [Fact]
        public void StylesAreMergedOnce()
        {
            App app = Guide.StartPackaged();
            app.LoadMergedResourceFromFile("Styles.xaml");

            // The merged dictionary count must stay at one after this second load.
            Assert.Single(app.Resources.MergedDictionaries);
        }

        [Fact]
        public void ArchiveLookupsOfMissingNamesGiveNothing()
        {
            Guide.StartPackaged();

            Assert.Null(ConfigManager.GetIcon("Images/Large/Missing.png"));
            Assert.Equal(string.Empty, LibraryStringManager.GetStringByName("NoSuchString"));
        }

        /// <summary>Runs the start program in its own process (under unshare when asked).</summary>
        private static string RunExample(string store, string input, params string[] args)
        {
            // For ("unshare", "-n", "--oob") the command becomes: unshare -n dotnet
            // <base>/example.dll --oob, since the first two arguments are skipped and replaced.
            bool offline = args[0] == "unshare";
            var info = new ProcessStartInfo(offline ? "unshare" : "dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (string arg in (offline ? new[] { "-n", "dotnet" } : new string[0]).Concat(new[] { Path.Combine(AppContext.BaseDirectory, "example.dll") }).Concat(args.Skip(offline ? 2 : 0)))
                info.ArgumentList.Add(arg);
            info.Environment["XDG_DATA_HOME"] = store;
            using (Process process = Process.Start(info))
            {
                // "quit" is always appended so the program ends; output is read to the end before
                // WaitForExit so a full pipe cannot block the child.
                process.StandardInput.Write(input + "quit\n");
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        /// <summary>Serves the packaged archive at /res/OutlookResources.zip on 127.0.0.1.</summary>
        private sealed class ArchiveServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public ArchiveServer()
            {
                // Binding port 0 makes the system pick a free port, which is released again so
                // HttpListener can take it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Source = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Source);
                listener.Start();
                // Requests are served on a background task while the test goes on.
                Task.Run(Serve);
            }

            public string Source { get; private set; }
            public List<string> Requests { get; } = new List<string>();

            private void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        // GetContext throws once Dispose closes the listener, and returning here
                        // ends the loop.
                        return;
                    }
                    // Locked because Serve runs on a task thread separate from the test.
                    lock (Requests)
                        Requests.Add(context.Request.Url.AbsolutePath);
                    // Only this path gets the archive; any other path gets a 404 and is still
                    // recorded.
                    if (context.Request.Url.AbsolutePath == "/res/OutlookResources.zip")
                        context.Response.OutputStream.Write(File.ReadAllBytes(PackagedArchive));
                    else
                        context.Response.StatusCode = 404;
                    // Closing sends the response to the client.
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
