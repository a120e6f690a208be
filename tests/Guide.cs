/*
 * Shared helpers for the tests: they start App through Program.Start, drive it with text commands
 * through Program.Command, and look up views and shown elements on its screen. The assembly
 * attribute runs tests one at a time, because every test starts App in the same process with the
 * same store folder and environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Example;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts App as the start program does, on a temporary isolated store, and works its screen.
    /// </summary>
    internal static class Guide
    {
        /// <summary>
        /// One folder per test process, named by its process id, so separate test runs do not share
        /// stored data.
        /// </summary>
        public static readonly string Store = Path.Combine(Path.GetTempPath(), "guide-tests-" + Environment.ProcessId);
        public static readonly string[] Screens2003 = { "CalendarNewApptNewMenuCtrl", "MailReadMenuCtrl", "MailReplyMenuCtrl", "CalendarNewApptMenuCtrl", "CalendarNewMeetingMenuCtrl", "ContactsExistingMenuCtrl" };

        /// <summary>
        /// A module initializer runs before any other code of this assembly, so the variable is set
        /// before any test starts App.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryStore()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Store);
        }

        public static App Start(string source = null, bool outOfBrowser = false, params string[] initParams)
        {
            // Each init parameter is "key=value", split at the first '=':
            // "ResourceZIP=OutlookResources.zip" gives key "ResourceZIP" and value
            // "OutlookResources.zip". Text without '=' becomes both key and value, and a repeated
            // key makes ToDictionary throw.
            return Program.Start(source, outOfBrowser, initParams.ToDictionary(p => p.Split('=')[0], p => p.Substring(p.IndexOf('=') + 1)));
        }

        public static App StartPackaged()
        {
            return Start(null, false, "ResourceZIP=OutlookResources.zip");
        }

        public static void Do(this App app, params string[] commands)
        {
            // Program.Command returns null on success and otherwise a message, such as "takes no
            // click: RibbonButtonSend", which then shows in the failed assertion.
            foreach (string command in commands)
                Assert.Null(Program.Command(app, command));
        }

        public static MainPage Page(this App app)
        {
            // Relies on RootVisual being a LoadingPresenter whose Content is the MainPage; any
            // other tree makes the cast throw.
            return (MainPage)((LoadingPresenter)app.RootVisual).Content;
        }

        /// <summary>
        /// Looks up by name through MainPage, whether or not the element is currently shown, unlike
        /// Shown.
        /// </summary>
        public static T View<T>(this App app, string name)
        {
            return (T)app.Page().FindName(name);
        }

        /// <summary>The element shown under that name, else Tag, else type name; null when not shown.</summary>
        public static FrameworkElement Shown(this App app, string name)
        {
            return Screen.Find(app.RootVisual, name);
        }

        public static UIElement Current(this App app)
        {
            return app.Page().Content;
        }

        /// <summary>
        /// Lists the elements Screen.Visible reports under root that are of type T, in the order it
        /// reports them.
        /// </summary>
        public static List<T> Under<T>(DependencyObject root)
        {
            return Screen.Visible(root).Select(v => v.Element).OfType<T>().ToList();
        }
    }
}
