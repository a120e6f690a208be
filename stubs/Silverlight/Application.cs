// Stand-in for the Silverlight runtime: the application object, its host, its resources and the
// dispatcher. Members marked host-side are what the plug-in does; the rest is Silverlight's API.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Resources;

namespace System.Windows
{
    public enum InstallState { NotInstalled, Installing, Installed, InstallFailed }

    public delegate void CheckAndDownloadUpdateCompletedEventHandler(object sender, CheckAndDownloadUpdateCompletedEventArgs e);

    public class CheckAndDownloadUpdateCompletedEventArgs : EventArgs { }

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex) { ExceptionObject = ex; }
        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The page that hosts the plug-in; Source is the address the application came from.
    /// </summary>
    public class SilverlightHost
    {
        public Uri Source { get; set; }
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
            Host = new SilverlightHost { Source = new Uri(PackageFolder + Path.DirectorySeparatorChar) };
        }

        public static Application Current { get; private set; }
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public event EventHandler InstallStateChanged;
        public event CheckAndDownloadUpdateCompletedEventHandler CheckAndDownloadUpdateCompleted;
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public SilverlightHost Host { get; private set; }
        public InstallState InstallState { get; private set; }

        /// <summary>Host-side: set by the plug-in before the start.</summary>
        public bool IsRunningOutOfBrowser { get; set; }

        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                rootVisual = value;
                value.RaiseLoaded();
            }
        }

        /// <summary>The application's package: the folder of the application's assembly.</summary>
        internal string PackageFolder => Path.GetDirectoryName(GetType().Assembly.Location);

        /// <summary>No update is ever found; the answer comes back through the dispatcher.</summary>
        public void CheckAndDownloadUpdateAsync()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => CheckAndDownloadUpdateCompleted?.Invoke(this, new CheckAndDownloadUpdateCompletedEventArgs()));
        }

        /// <summary>Host-side: starts the application with the page's InitParams.</summary>
        public void Start(IDictionary<string, string> initParams)
        {
            SynchronizationContext.SetSynchronizationContext(Deployment.Current.Dispatcher);
            Guard(() => Startup?.Invoke(this, new StartupEventArgs { InitParams = initParams }));
        }

        /// <summary>Host-side: the plug-in changes the install state.</summary>
        public void ChangeInstallState(InstallState state)
        {
            InstallState = state;
            Guard(() => InstallStateChanged?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>Host-side: the page goes away.</summary>
        public void End()
        {
            Guard(() => Exit?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Runs the application's code for the host; what it throws goes to UnhandledException
        /// and, unhandled there, on to the host.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                Current?.UnhandledException?.Invoke(Current, args);
                if (!args.Handled)
                    throw;
            }
        }

        /// <summary>
        /// A relative path is a file of the application's package; /Assembly;component/path is
        /// that assembly's embedded resource. Null when absent.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = uriResource.OriginalString;
            Stream stream;
            if (path.StartsWith("/") && path.Contains(";component/"))
            {
                stream = FindAssembly(path.Substring(1, path.IndexOf(';') - 1))?.GetManifestResourceStream(path);
            }
            else
            {
                string file = Path.Combine(Current.PackageFolder, path);
                stream = File.Exists(file) ? File.OpenRead(file) : null;
            }
            return stream == null ? null : new StreamResourceInfo(stream, null);
        }

        /// <summary>
        /// That entry of the zip, or null when absent; the zip stream's position is left as it was.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            Stream zip = zipPackageStreamResourceInfo.Stream;
            long position = zip.Position;
            try
            {
                zip.Position = 0;
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Read, true))
                {
                    ZipArchiveEntry entry = archive.GetEntry(uriResource.OriginalString.TrimStart('/'));
                    if (entry == null)
                        return null;
                    var copy = new MemoryStream();
                    using (Stream s = entry.Open())
                        s.CopyTo(copy);
                    copy.Position = 0;
                    return new StreamResourceInfo(copy, null);
                }
            }
            finally
            {
                zip.Position = position;
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Markup.XamlLoader.Load(component, resourceLocator);
        }

        internal static Assembly FindAssembly(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? Assembly.Load(name);
        }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The UI thread's queue and its SynchronizationContext, so asynchronous completions come back
    /// through it. It counts the asynchronous operations still pending.
    /// </summary>
    public class Dispatcher : SynchronizationContext
    {
        private readonly Queue<Action> queue = new Queue<Action>();
        private int pending;

        public void BeginInvoke(Action a)
        {
            lock (queue)
            {
                queue.Enqueue(a);
                Monitor.PulseAll(queue);
            }
        }

        public override void Post(SendOrPostCallback d, object state) => BeginInvoke(() => d(state));

        public override void OperationStarted()
        {
            lock (queue)
                pending++;
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                pending--;
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>Host-side: runs queued calls until none is queued and none is pending.</summary>
        public void Run()
        {
            while (true)
            {
                Action next;
                lock (queue)
                {
                    while (queue.Count == 0 && pending > 0)
                        Monitor.Wait(queue);
                    if (queue.Count == 0)
                        return;
                    next = queue.Dequeue();
                }
                Application.Guard(next);
            }
        }
    }
}
