using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010ControlMail : Office2010ControlBase
    {

        public bool IsRibbonHitTestVisible;

        /// <summary>
        /// Starts fully transparent; something else must raise Opacity (for example the RibbonIn
        /// storyboard) before the view is seen.
        /// </summary>
        public Word2010ControlMail()
        {
            InitializeComponent();
            this.Opacity = 0;
        }

        #region EventHandlers ...

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }
        #endregion

        public override DependencyObject FindItem(string findName)
        {
            // Names in this control win; only a miss falls through to the nested mail ribbon, so a
            // duplicate name there is never found.
            DependencyObject result = base.FindItem(findName);

            if (result != null)
            {
                return result;
            }

            return MailRibbonCtrl2010.FindObject(findName);
        }

        #region Implementation of OfficeControlBase ...

        /// <summary>
        /// Ignores lang; the text comes from the 2010RibbonMail metadata inside
        /// ConfigManager.ResourceZIP.
        /// </summary>
        public override void Localize(string lang)
        {
            //----------------------------------------------------------
            // The metadata file is hard coded, this may need updating
            // as the scope of the project develops.
            //----------------------------------------------------------
            string XML_PATH = ConfigManager.GetXMLURI("2010RibbonMail");

            // Now we have the path to the Office Metadata, get the
            // stream and pass it into the main localize for the OfficeControlBase
            var stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new System.Uri(XML_PATH, System.UriKind.Relative));
            // After this call the ribbon takes the value of IsRibbonHitTestVisible, which defaults
            // to false, so set that field first.
            base.Localize(stream.Stream);

            // Restore hit testing on our Ribbon.
            MailRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;

            // Set the Tags for everything that requires the
            // Syncfusion hack to work
            ApplyRibbonMetaData();
        }

        #endregion
    }
}
