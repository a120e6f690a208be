using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Resources;

namespace TransitionCommon
{
    /// <summary>
    /// The font that Config.xml names: FontFamily, and FontFile, an archive entry, where it names one.
    /// </summary>
    public static class FontManager
    {
        /// <summary>Null when Config.xml names no font file.</summary>
        public static FontSource FontSource { get; private set; }

        internal static void Read()
        {
            string file = (string)ConfigManager.Config.Attribute("FontFile");
            StreamResourceInfo info = file == null ? null : Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(file, UriKind.Relative));
            FontSource = info == null ? null : new FontSource(info.Stream);
        }

        public static void SetTextBlockFonts(TextBlock textBlock)
        {
            textBlock.FontFamily = new FontFamily((string)ConfigManager.Config.Attribute("FontFamily"));
            textBlock.FontSource = FontSource;
        }
    }
}
