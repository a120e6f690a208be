// Stand-in for the Silverlight runtime: the page, resource streams, isolated settings, and the
// placeholder namespaces that using lines name.
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>The page's script: Eval writes it to standard error.</summary>
    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine("[page] " + code);
            return null;
        }
    }

    public static class HttpUtility
    {
        public static string UrlDecode(string s) => System.Web.HttpUtility.UrlDecode(s);
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
        public Stream Stream { get; private set; }
        public string ContentType { get; private set; }
    }
}

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// A string dictionary kept in one file of the application's isolated store: read at first
    /// use, written on every change.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    applicationSettings = new IsolatedStorageSettings();
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (store.FileExists(FileName))
                        {
                            using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                    applicationSettings.values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                            }
                        }
                    }
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set
            {
                values[key] = value.ToString();
                Save();
            }
        }

        public void Add(string key, object value)
        {
            values.Add(key, value.ToString());
            Save();
        }

        public bool Contains(string key) => values.ContainsKey(key);

        public bool Remove(string key)
        {
            bool removed = values.Remove(key);
            Save();
            return removed;
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.CreateFile(FileName)))
                writer.Write(string.Concat(values.Select(p => p.Key + "\t" + p.Value + "\n")));
        }
    }
}

namespace System.Windows.Ink
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public sealed class Stroke { }
}

namespace System.Windows.Automation.Peers
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public abstract class AutomationPeer { }
}
