/*
 * Provides a Word 2010 calendar control that starts fully transparent. Item lookup tries the base
 * class first and falls back to the ribbon. `Localize` sets the background image and loads the
 * calendar ribbon XML from the resource archive. It then sets whether the ribbon takes mouse input
 * and applies ribbon metadata.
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
    public partial class Word2010ControlCalendar : Office2010ControlBase
    {
        /// <summary>
        /// This value is read only inside `Localize`, so it must be set before that call. The
        /// default of false makes the ribbon ignore mouse input.
        /// </summary>
        public bool IsRibbonHitTestVisible = false;

        public Word2010ControlCalendar()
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
            // The ribbon is searched only when the base lookup returns null.
            DependencyObject ob = base.FindItem(findName);
            if (ob != null)
                return ob;

            return CalendarRibbonCtrl2010.FindObject(findName);
        }

        public override void Localize(string lang)
        {
            CalendarBackground2010.Source = ConfigManager.GetIcon("Images/Large/2003_MainCalendar_BG.png");

            string xmlUri = ConfigManager.GetXMLURI("2010RibbonCalendar");
            StreamResourceInfo sri = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlUri, UriKind.Relative));
            Localize(sri.Stream);
            // Hit-testing is set after the ribbon XML is loaded and before metadata is applied.
            CalendarRibbonCtrl2010.IsHitTestVisible = IsRibbonHitTestVisible;
            ApplyRibbonMetaData();
        }
    }
}
