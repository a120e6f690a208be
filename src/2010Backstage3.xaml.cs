using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Infusion.Silverlight.Controls;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010Backstage3 : Office2010ControlBase
    {
        #region Constructor ...

        /// <summary>
        /// Backstage page whose click overlay also clears the selection of the four area items in
        /// the menu.
        /// </summary>
        public Word2010Backstage3()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of OfficeControlBase ...

        /// <summary>
        /// Ignores lang; the text comes from the 2010RibbonBackstage3 metadata inside
        /// ConfigManager.ResourceZIP.
        /// </summary>
        public override void Localize(string lang)
        {
            //----------------------------------------------------------
            // The metadata file is hard coded, this may need updating
            // as the scope of the project develops.
            //----------------------------------------------------------
            string XML_PATH = ConfigManager.GetXMLURI("2010RibbonBackstage3");

            // Now we have the path to the Office Metadata, get the
            // stream and pass it into the main localize for the OfficeControlBase
            var stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(XML_PATH, UriKind.Relative));
            // ApplyRibbonMetaData runs after this so the Tags it sets match the freshly localized
            // items.
            base.Localize(stream.Stream);

            // Set the Tags for everything that requires the
            // Syncfusion hack to work
            ApplyRibbonMetaData();
        }

        #endregion

        #region EventHandlers ...

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ClickMe runs before the area items are deselected, so they are cleared whatever it
            // selects.
            ClickMe();

            // Temporary hack for position 3.
            RibbonButtonMenuInfo3.DeSelect();
            RibbonButtonMenuOpen3.DeSelect();
            RibbonButtonMenuPrint3.DeSelect();
            RibbonButtonMenuHelp3.DeSelect();
        }
        #endregion


        public void SetClickEvent()
        {
            // Not wired in XAML; until this is called the overlay rectangle swallows clicks
            // without reacting.
            ClickRect.MouseLeftButtonUp += new MouseButtonEventHandler(ClickRect_MouseLeftButtonUp);
        }

    }
}
