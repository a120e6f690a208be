/*
 * Parses the command line into InitParams, starts App through Start, then loops reading one
 * command per line from standard input: Command runs it and the dispatcher, and Show reprints the
 * whole screen after every line, failed or not. Reading ends at end of input or at the line quit,
 * and only then is app.End called; any exception raised on the way is printed to standard error
 * and gives exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WordTransitionHelper;

namespace Example
{
    /// <summary>
    /// Does the browser plug-in's part: starts App with the page's InitParams, prints what it
    /// shows, and delivers the user's commands from standard input.
    /// Usage: example [--source URL] [--oob] Key=Value ...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var initParams = new Dictionary<string, string>();
            string source = null;
            bool outOfBrowser = false;
            for (int i = 0; i < args.Length; i++)
            {
                // --source consumes the next argument as the URL; every other argument except
                // --oob is split at its first equals sign, so A=b=c gives key A and value b=c, and
                // a repeated key keeps its last value.
                if (args[i] == "--source")
                    source = args[++i];
                else if (args[i] == "--oob")
                    outOfBrowser = true;
                else
                    initParams[args[i].Substring(0, args[i].IndexOf('='))] = args[i].Substring(args[i].IndexOf('=') + 1);
            }
            try
            {
                App app = Start(source, outOfBrowser, initParams);
                Console.Write(Show(app));
                string line;
                while ((line = Console.ReadLine()) != null && line != "quit")
                {
                    string message = Command(app, line);
                    if (message != null)
                        Console.WriteLine(message);
                    Console.Write(Show(app));
                }
                app.End();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Unhandled: " + ex);
                return 1;
            }
        }

        /// <summary>Creates App, starts it and runs the dispatcher until nothing is pending.</summary>
        public static App Start(string source, bool outOfBrowser, IDictionary<string, string> initParams)
        {
            var app = new App();
            if (source != null)
                app.Host.Source = new Uri(source);
            app.IsRunningOutOfBrowser = outOfBrowser;
            app.Start(initParams);
            // Work queued during app.Start is done here, before Main prints the first screen.
            Deployment.Current.Dispatcher.Run();
            return app;
        }

        /// <summary>Runs one command and the dispatcher after it; returns a message or null.</summary>
        public static string Command(App app, string line)
        {
            // Splits at the first space only: click Save As gives the command click and the target
            // name Save As; a line with no space leaves words with one entry, which click and
            // leave answer with not on the screen.
            string[] words = line.Split(' ', 2);
            switch (words[0])
            {
                case "click":
                case "leave":
                    FrameworkElement target = app.RootVisual == null || words.Length < 2 ? null : Screen.Find(app.RootVisual, words[1]);
                    if (target == null)
                        return "not on the screen: " + line;
                    if (words[0] == "leave")
                        target.DeliverMouseLeave();
                    else if (!target.DeliverClick())
                        return "takes no click: " + words[1];
                    break;
                case "install":
                    // install passes through Installing before Installed, so the app receives both
                    // state changes in that order.
                    app.ChangeInstallState(InstallState.Installing);
                    app.ChangeInstallState(InstallState.Installed);
                    break;
                case "uninstall":
                    app.ChangeInstallState(InstallState.NotInstalled);
                    break;
                case "show":
                    break;
                default:
                    return "commands: click X, leave X, install, uninstall, show, quit";
            }
            Deployment.Current.Dispatcher.Run();
            return null;
        }

        public static string Show(App app)
        {
            return "--- screen\n" + (app.RootVisual == null ? "" : Screen.Print(app.RootVisual));
        }
    }
}
