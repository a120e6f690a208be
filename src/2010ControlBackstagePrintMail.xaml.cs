/*
 * Shows the Word 2010 backstage print page for mail. The constructor gives both mail buttons hard
 * borders and makes the print button a split drop-down. `Localize` sets fonts and localized text
 * on four text blocks, then loads this page's ribbon XML from the resource archive and applies
 * ribbon metadata. A click on `ClickRect` calls `ClickMe` only after `SetClickEvent` has wired the
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.IO.IsolatedStorage;
using System.Windows.Browser;
using System.IO;

using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.GraphicsHelper;
using Infusion.Silverlight.ImageEditor;
using Infusion.Silverlight.IO;
using Infusion.Silverlight.Web;

using TransitionCommon;
using ICSharpCode.SharpZipLib.Zip;

namespace WordTransitionHelper
{
    public partial class Word2010BackstagePrintMail : TransitionCommon.Office2010ControlBase
    {
        public Word2010BackstagePrintMail()
        {
            InitializeComponent();
            MailButtonPrint.HasHardBorder = true;
            MailButtonPrint.ButtonMenuStyle = ButtonMenuStyle.SplitDropDown;
            MailButtonPrintOptions.HasHardBorder = true;
        }

        private void Word2010BackstagePrintMail_Loaded(object sender, RoutedEventArgs e)
        {
            // The page becomes visible only when it has loaded.
            Visibility = Visibility.Visible;
        }

        public override void Localize(string lang)
        {
            FontManager.SetTextBlockFonts(MailPrintTitle);
            MailPrintTitle.Text = LibraryStringManager.GetStringByName("MailPrintTitle");

            FontManager.SetTextBlockFonts(MailPrintText);
            MailPrintText.Text = LibraryStringManager.GetStringByName("MailPrintText");

            FontManager.SetTextBlockFonts(MailPrinterTitle);
            MailPrinterTitle.Text = LibraryStringManager.GetStringByName("MailPrinterTitle");

            FontManager.SetTextBlockFonts(MailSettingsTitle);
            MailSettingsTitle.Text = LibraryStringManager.GetStringByName("MailSettingsTitle");

            // The ribbon XML is looked up by key, read as a stream from the resource archive, and
            // passed to the stream overload of `Localize`. Metadata is applied only after that
            // stream has been loaded.
            string xmlUri = ConfigManager.GetXMLURI("2010RibbonBackstagePrintMail");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlUri, UriKind.Relative));
            Localize(sri.Stream);
            ApplyRibbonMetaData();
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        /// <summary>
        /// Each call adds another handler, so calling it twice makes one click run `ClickMe` twice.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }
    }

}
