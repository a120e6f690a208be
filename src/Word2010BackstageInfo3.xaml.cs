/*
 * Runs a backstage info panel with a single move-to drop-down button whose menu opens below the
 * button, or above it when space runs out. The constructor wires the click and styling. ShowMenu
 * computes the anchor in MenuStackPanel coordinates, and the animated-out handler closes the menu
 * and restores the button's look. Localize sets fonts, loads localized text from an XML entry in
 * the resource ZIP and then applies ribbon metadata, and ClickRect forwards clicks to ClickMe only
 * once SetClickEvent has been called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class Word2010BackstageInfo3 : Office2010ControlBase
    {
        public Word2010BackstageInfo3()
        {
            InitializeComponent();

            ButtonMoveTo3.ButtonClick += ButtonMoveTo_ButtonClick;

            ButtonProperties3.HasHardBorder = true;

            ButtonMoveTo3.HasHardBorder = true;
            ButtonMoveTo3.ButtonMenuStyle = ButtonMenuStyle.Raised;
            MenuButtonMoveTo3.ShowIconBorder = false;

            Loaded += Word2010BackstageInfo3_Loaded;
            OnAnimatedOut += Word2010BackstageInfo3_OnAnimatedOut;
        }

        void Word2010BackstageInfo3_OnAnimatedOut(object sender, EventArgs e)
        {
            // Animating the menu closed and resetting the button means the panel reappears with no
            // menu open.
            MenuButtonMoveTo3.Hide(instant: false);
            ButtonMoveTo3.ResetVisualStyle();
        }

        void Word2010BackstageInfo3_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
        }

        void ButtonMoveTo_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonMoveTo3, MenuButtonMoveTo3);
        }

        void ShowMenu(FrameworkElement ele, Menu menu)
        {
            // Maps the button's top-left corner into MenuStackPanel's coordinates, the space the
            // menu anchor uses.
            Point sourcePoint = ele.TransformToVisual(MenuStackPanel).Transform(new Point());
            double y = sourcePoint.Y + ele.ActualHeight + 5;
            // A menu that would end past 502 is flipped above the button. For example, a button at
            // Y=300 that is 40 high gives y=345, and with RealHeight 200 the total of 545 exceeds
            // 502, so the anchor is 300-40-23=237. Otherwise the menu sits 5 units below the
            // button.
            if (y + menu.RealHeight > 502)
            {
                menu.Show(instant: false, anchor: new Point(0, sourcePoint.Y + (-ele.ActualHeight - 23)), modal: false);
            }
            else
            {
                menu.Show(instant: false, anchor: new Point(0, y), modal: false);
            }
        }

        public override void Localize(string lang)
        {            
            FontManager.SetTextBlockFonts(InfoTitle3);
            FontManager.SetTextBlockFonts(MoveTitle3);
            FontManager.SetTextBlockFonts(MoveText3);
            FontManager.SetTextBlockFonts(PropertiesTitle3);
            FontManager.SetTextBlockFonts(PropertiesText3);
            FontManager.SetTextBlockFonts(PropertiesText23);

            // The path is resolved inside ConfigManager.ResourceZIP, and ApplyRibbonMetaData
            // follows base.Localize reading that stream.
            string xmlPath = ConfigManager.GetXMLURI("2010RibbonBackstageInfo3");
            System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlPath, UriKind.Relative));
            base.Localize(streamInfo.Stream);

            ApplyRibbonMetaData();
        }

        void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        /// <summary>
        /// Each call adds one more handler, so repeated calls make ClickMe run once per call on
        /// every click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
