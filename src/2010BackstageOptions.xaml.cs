/*
 * Localizes a backstage options page: it labels the page's buttons from the string table, then
 * passes the ribbon XML loaded from the resource archive to the base Localize and applies ribbon
 * metadata. Clicks on ClickRect reach ClickMe only after SetClickEvent has been called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infusion.Silverlight.Controls;
using TransitionCommon;
using System;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageOptions : Office2010ControlBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Word2010BackstageOptions()
        {
            InitializeComponent();                       
        }
       
        /// <summary>
        /// Reads the ribbon XML and replaces all text strings and images related to the options page.
        /// </summary>
        /// <param name="lang">The language used to replace the text strings.</param>
        public override void Localize(string lang)
        {
            string xmlURI = ConfigManager.GetXMLURI("2010RibbonBackstageOptions");            
            // The URI is resolved inside ConfigManager.ResourceZIP rather than the application
            // package, so the XML must be present in that archive.
            var stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlURI, UriKind.RelativeOrAbsolute));
            // Each button gets its own TextBlock, because one element can be the content of only
            // one parent.
            TextBlock ab = new TextBlock();
            FontManager.SetTextBlockFonts(ab);            
            ab.Text = LibraryStringManager.GetStringByName("AddButton");
            AddButton.Content = ab;
            TextBlock rb = new TextBlock();
            FontManager.SetTextBlockFonts(rb);
            rb.Text = LibraryStringManager.GetStringByName("RemoveButton");
            RemoveButton.Content = rb;
            TextBlock nt = new TextBlock();
            FontManager.SetTextBlockFonts(nt);
            nt.Text = LibraryStringManager.GetStringByName("ButtonNewTab");
            ButtonNewTab.Content = nt;
            TextBlock ng = new TextBlock();
            FontManager.SetTextBlockFonts(ng);
            ng.Text = LibraryStringManager.GetStringByName("ButtonNewGroup");
            ButtonNewGroup.Content = ng;
            TextBlock bn = new TextBlock();
            FontManager.SetTextBlockFonts(bn);
            bn.Text = LibraryStringManager.GetStringByName("ButtonRename");
            ButtonRename.Content = bn;
            TextBlock br = new TextBlock();
            FontManager.SetTextBlockFonts(br);
            br.Text = LibraryStringManager.GetStringByName("ButtonReset");
            ButtonReset.Content = br;
            TextBlock ie = new TextBlock();
            FontManager.SetTextBlockFonts(ie);            
            ie.Text = LibraryStringManager.GetStringByName("ImportExport");
            ImportExport.Content = ie;
            Localize(stream.Stream);
            ApplyRibbonMetaData();
        }

        /// <summary>
        /// Passes a click on the click rectangle to ClickMe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ClickMe receives nothing from the event, so every left-button release on ClickRect
            // is handled the same way.
            ClickMe();
        }

        public void SetClickEvent()
        {
            // Each call adds another subscription, so calling this twice makes one click run
            // ClickMe twice.
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
