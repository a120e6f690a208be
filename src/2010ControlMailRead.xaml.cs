using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infusion.Silverlight.Controls;
using TransitionCommon;
using System;

namespace WordTransitionHelper
{
    public partial class Word2010ControlMailRead : Office2010ControlBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Word2010ControlMailRead()
        {
            // Opacity starts at 0; the RibbonIn storyboard in XAML fades LayoutRoot from 0 to 1.
            InitializeComponent();
            // Always off at first:
            this.Opacity = 0;
        }

        /// <summary>
        /// Applied to the ribbon on each Localize, so a change only takes effect on the next
        /// Localize call.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        /// <summary>
        /// Passes a click on the click rectangle to ClickMe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        /// <summary>
        /// This function attempts to find a particular item name by looping through the content.
        /// </summary>
        /// <param name="findName">The name of the control to find.</param>
        /// <returns>Returns the DepencyObject associated to the name passed in or returns null if a matching item name is not found.</returns>
        public override DependencyObject FindItem(string findName)
        {
            // Names in this control's own content win; the ribbon is searched only when the base
            // lookup returns null.
            DependencyObject foundObject = base.FindItem(findName);
            if (foundObject != null)
                return foundObject;

            return MailReadRibbonCtrl2010.FindObject(findName);
        }

        /// <summary>
        /// Reads the ribbon XML and replaces all text strings and images related to the Mail Message.
        /// </summary>
        /// <param name="lang">The language used to replace the text strings.</param>
        public override void Localize(string lang)
        {
            // The ribbon text and images come from an XML file inside the resource zip, looked up
            // by key.
            string xmlURI = ConfigManager.GetXMLURI("2010RibbonMailRead");            
            var stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlURI, UriKind.RelativeOrAbsolute));
            Localize(stream.Stream);
            // Set after Localize(stream) so the hit-test setting applies to the ribbon once its
            // content is replaced.
            MailReadRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            ApplyRibbonMetaData();
        }
    }
}
