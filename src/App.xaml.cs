/*
 * Starts the application and finds its resource archive. On install, the archive is copied into
 * isolated storage; when the app is uninstalled or the install fails, that copy is deleted. At
 * startup the archive comes from one of four places. These are a packaged resource named in the
 * init parameters, the stored copy when running out of browser without a network, a URI passed in
 * and saved to settings, or a URI saved by an earlier run. Unhandled exceptions are marked handled
 * and reported to the page as a script error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Net.NetworkInformation;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Browser;
using System.Windows.Resources;
using System.IO;
using System.IO.IsolatedStorage;

using TransitionCommon;


namespace WordTransitionHelper
{
    public partial class App : Application
    {
        public const string oobFolder = "OfficeTransition";
        /// <summary>
        /// Name of the archive copy in the application's isolated store. `addLocFile` writes it,
        /// `LoadFile` reads it, and `removeLocFile` deletes it.
        /// </summary>
        public const string oobFile = "OutlookResources.zip";
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            // Sets the invariant culture on the startup thread, so formatting and parsing on it
            // ignore the user's locale.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            
            InitializeComponent();
            Application.Current.CheckAndDownloadUpdateCompleted += new CheckAndDownloadUpdateCompletedEventHandler(Current_CheckAndDownloadUpdateCompleted);
            // Starts the update check; its completion handler does nothing with the result.
            Application.Current.CheckAndDownloadUpdateAsync();

            InstallStateChanged += new EventHandler(App_InstallStateChanged);
        }

        void App_InstallStateChanged(object sender, EventArgs e)
        {
            // `Installing` copies the archive, and `NotInstalled` or `InstallFailed` removes it.
            // Any other state, such as `Installed`, does nothing.
            switch (Application.Current.InstallState)
            {
                case InstallState.Installing:
                    addLocFile();
                    break;
                case InstallState.NotInstalled:
                case InstallState.InstallFailed:
                    removeLocFile();
                    break;
            }
        }
        private void addLocFile()
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The copy goes in 10000-byte blocks until a read returns nothing, since a read may
                // return fewer bytes before the end. Copying starts at the beginning of the archive,
                // so a second install copies it whole as well.
                int blockSize = 10000;
                int fileBytesRead = 0;

                var bytes = new byte[blockSize];
                ConfigManager.ResourceZIP.Stream.Position = 0;
                using (IsolatedStorageFileStream outputStream = new IsolatedStorageFileStream(oobFile, FileMode.Create, isoFile))
                {
                    do
                    {
                        // A 25000-byte archive is read as 10000, then 10000, then 5000, then 0
                        // bytes. The final zero-byte write adds nothing and ends the loop.
                        fileBytesRead = ConfigManager.ResourceZIP.Stream.Read(bytes, 0, blockSize);
                        outputStream.Write(bytes, 0, fileBytesRead);
                    }
                    while (fileBytesRead > 0);
                    outputStream.Close();
                }

            }
        
        }
        private void addUri(string uri)
        {
            IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
            isoSettings.Add("ResourceURI", uri);
        }
        /// <summary>
        /// Returns the stored archive opened for reading, and the caller must close it. Startup
        /// uses it only when running out of browser with no network.
        /// </summary>
        private Stream LoadFile()
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                IsolatedStorageFileStream isoFileStream = new IsolatedStorageFileStream(oobFile, FileMode.Open, FileAccess.Read, isoFile);
                return isoFileStream;
            }
        }
        private void removeLocFile()
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                isoFile.DeleteFile(oobFile);
            }        
        }
        void Current_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
            
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Shared styles are merged before the root visual is created, so they are available to
            // it.
            LoadMergedResourceFromFile("Styles.xaml");

            bool isExist = false;
            // First choice is a resource inside the package at the relative URI given in the init
            // parameters. If it is found, the config is read from it directly and no download
            // happens.
            if (e.InitParams.ContainsKey("ResourceZIP"))
            {
                StreamResourceInfo meta = Application.GetResourceStream(new Uri(e.InitParams["ResourceZIP"], UriKind.Relative));
                if (meta != null)
                {
                    ConfigManager.ReadCompleted(meta.Stream);
                    isExist = true;
                }
            }

            if (!isExist)
            {
                // Out of browser and offline, the archive copied into isolated storage at install
                // is used.
                if ((Application.Current.IsRunningOutOfBrowser) && (!NetworkInterface.GetIsNetworkAvailable()))
                {
                    ConfigManager.ReadCompleted(LoadFile());
                }
                else if (e.InitParams.ContainsKey("ResourceZIP"))
                {
                    // The passed URI is saved, overwriting any earlier one. A later start without
                    // init parameters then falls back to it.
                    IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
                    if (isoSettings.Contains("ResourceURI"))
                    {
                        isoSettings["ResourceURI"] = e.InitParams["ResourceZIP"];
                    }
                    else
                    {
                        isoSettings.Add("ResourceURI", e.InitParams["ResourceZIP"]);
                    }

                    // The stored URI is URL-decoded before loading, so for example `%2F` becomes
                    // `/`.
                    var uri = HttpUtility.UrlDecode(isoSettings["ResourceURI"].ToString());
                    ConfigManager.LoadZIPResource(uri);

                }
                else
                {
                    // With no init parameter, this branch relies on a URI saved in settings by an
                    // earlier run.
                    IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
                    var uri = HttpUtility.UrlDecode(isoSettings["ResourceURI"].ToString());
                    ConfigManager.LoadZIPResource(uri);

                }


            }
            // The loading screen becomes the root visual whichever branch supplied the archive.
            RootVisual = new LoadingPresenter();
           

        }
        /// <summary>
        /// Merges a dictionary from the TransitionCommon assembly's Resources folder. It is skipped
        /// when a merged dictionary with the same `Source` is already present, so repeated calls
        /// add it only once.
        /// </summary>
        public void LoadMergedResourceFromFile(string fileName)
        {
            ResourceDictionary res = new ResourceDictionary();
            res.Source = new Uri(string.Format("/TransitionCommon;component/Resources/{0}", fileName), UriKind.RelativeOrAbsolute);
            if (!Current.Resources.MergedDictionaries.Any(dictionary => dictionary.Source.Equals(res.Source)))
            {
                Current.Resources.MergedDictionaries.Add(res);
            }
        }
        private void Application_Exit(object sender, EventArgs e)
        {

        }


        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.

            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                // Reporting is queued on the dispatcher, so this handler returns before the page
                // is touched.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first, so the `\n` and `\r` sequences added later are
                // not doubled again. Double quotes become single quotes so they cannot end the
                // script string. CRLF is replaced before lone LF or CR, so `a"b` + CRLF + `c`
                // becomes `a'b\nc`.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\r");

                // Throwing inside `Eval` raises a script error in the browser. The empty catch
                // ensures a failed report does not raise a second exception.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
 
            }
        }

    }
}
