/*
 * Sets fonts and localized text on two title blocks. It then streams an XML resource, found
 * through a config key inside the resource ZIP, into the base Localize, and applies ribbon
 * metadata afterwards. Clicks on ClickRect reach the base ClickMe only after SetClickEvent
 * subscribes the handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using TransitionCommon;
using System.IO;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageHelp : Office2010ControlBase
    {
        public Word2010BackstageHelp()
        {
            this.InitializeComponent();
        }

        public override void Localize(string lang)
        {
            FontManager.SetTextBlockFonts(HelpTitle);
            FontManager.SetTextBlockFonts(ToolsTitle);

            HelpTitle.Text = LibraryStringManager.GetStringByName("HelpTitle");
            ToolsTitle.Text = LibraryStringManager.GetStringByName("ToolsTitle");

            string uri = ConfigManager.GetXMLURI("2010RibbonBackstageHelp");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(uri, UriKind.Relative));
            base.Localize(sri.Stream);
            base.ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.ClickMe();
        }

        public void SetClickEvent()
        {
            // Each call adds one more subscription, so calling this twice makes a single click run
            // ClickMe twice.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }
}
