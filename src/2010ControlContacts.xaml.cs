/*
 * Provides a Word 2010 contacts control that starts fully transparent. Item lookup tries the base
 * class first and falls back to the contacts ribbon. `Localize` loads the contacts ribbon XML from
 * the resource archive when the resource is found. It then sets the ribbon's hit-testing and
 * applies ribbon metadata in either case.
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

using TransitionCommon;
using ICSharpCode.SharpZipLib.Zip;

namespace WordTransitionHelper
{
    public partial class Word2010ControlContacts : Office2010ControlBase
    {
        /// <summary>
        /// This value is read only inside `Localize`, so it must be set beforehand. With the
        /// default of false, the ribbon ignores mouse input.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        public Word2010ControlContacts()
        {
            InitializeComponent();

            //hide control 
            Opacity = 0.0;
        }

        private void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        public override DependencyObject FindItem(string findName)
        {
            // The contacts ribbon is searched only when the base class finds nothing.
            DependencyObject ob = base.FindItem(findName);
            if (ob != null)
                return ob;

            return ContactsRibbonCtrl2010.FindObject(findName);
        }

        public override void Localize(string lang)
        {
            string xmlUri = ConfigManager.GetXMLURI("2010RibbonContacts");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlUri, UriKind.Relative));
            // When the resource stream is missing, the XML step is skipped, but hit-testing and
            // metadata are still applied.
            if (sri != null)
            {
                Localize(sri.Stream);
            }
            ContactsRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            ApplyRibbonMetaData();
        }
    }
}
