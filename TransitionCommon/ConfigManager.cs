using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// Holds the resource archive and the settings of its Config.xml.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// An in-memory copy of the archive, at position 0, so a reader can copy it whole.
        /// </summary>
        public static StreamResourceInfo ResourceZIP { get; private set; }
        public static string Culture { get; private set; }

        /// <summary>The type name of the page LoadingPresenter shows once the archive is loaded.</summary>
        public static string StartPage { get; private set; }

        internal static XElement Config { get; private set; }

        /// <summary>Raised each time an archive has been read.</summary>
        public static event EventHandler ResourcesLoaded;

        /// <summary>
        /// Takes the archive, reads its Config.xml and strings, and closes the given stream.
        /// </summary>
        public static void ReadCompleted(Stream stream)
        {
            var copy = new MemoryStream();
            using (stream)
                stream.CopyTo(copy);
            copy.Position = 0;
            ResourceZIP = new StreamResourceInfo(copy, "application/zip");
            Config = ReadXml("Config.xml");
            Culture = (string)Config.Attribute("Culture");
            StartPage = (string)Config.Attribute("StartPage");
            LibraryStringManager.Read();
            FontManager.Read();
            ResourcesLoaded?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>Downloads the archive from an address relative to the application's.</summary>
        public static void LoadZIPResource(string uri)
        {
            var client = new WebClient();
            client.OpenReadCompleted += (sender, e) => ReadCompleted(e.Result);
            client.OpenReadAsync(new Uri(Application.Current.Host.Source, uri));
        }

        public static string GetXMLURI(string key)
        {
            return Culture + "/" + key + ".xml";
        }

        /// <summary>The picture at that path of the archive; null when the archive lacks it.</summary>
        public static BitmapImage GetIcon(string path)
        {
            StreamResourceInfo info = Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative));
            if (info == null)
                return null;
            var icon = new BitmapImage();
            icon.SetSource(info.Stream);
            return icon;
        }

        /// <summary>The root of an XML file of the archive.</summary>
        internal static XElement ReadXml(string path)
        {
            using (Stream stream = Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative)).Stream)
                return XElement.Load(stream);
        }
    }
}
