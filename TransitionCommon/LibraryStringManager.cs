using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// The texts of the culture's Strings.xml: &lt;Strings&gt;&lt;String Name="..."&gt;text&lt;/String&gt;.
    /// </summary>
    public static class LibraryStringManager
    {
        private static Dictionary<string, string> strings = new Dictionary<string, string>();

        internal static void Read()
        {
            strings = ConfigManager.ReadXml(ConfigManager.GetXMLURI("Strings")).Elements("String").ToDictionary(s => (string)s.Attribute("Name"), s => s.Value);
        }

        /// <summary>The empty string for a name Strings.xml lacks.</summary>
        public static string GetStringByName(string name)
        {
            string text;
            return strings.TryGetValue(name, out text) ? text : string.Empty;
        }
    }
}
