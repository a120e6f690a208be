/*
 * Runs a backstage info panel with two drop-down buttons, set permissions and move to, each of
 * which opens its own menu either below or above the button. The constructor wires the clicks and
 * styling. ShowMenu computes the menu anchor in MenuStackPanel coordinates. The animated-out
 * handler closes both menus and restores the buttons' look. Localize sets fonts, loads localized
 * text from an XML entry in the resource ZIP and then applies ribbon metadata, while ClickRect
 * forwards clicks to ClickMe only after SetClickEvent has been called.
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
    public partial class Word2010BackstageInfo2 : Office2010ControlBase
    {
        public Word2010BackstageInfo2()
        {
            InitializeComponent();

            // Both click handlers share ShowMenu and differ only in which button and menu pair
            // they pass.
            ButtonSetPermissions2.ButtonClick += ButtonSetPermissions_ButtonClick;
            ButtonMoveTo2.ButtonClick += ButtonMoveTo_ButtonClick;

            ButtonSetPermissions2.HasHardBorder = true;
            ButtonSetPermissions2.ButtonMenuStyle = ButtonMenuStyle.Raised;
            MenuButtonSetPermissions2.ShowIconBorder = false;

            ButtonProperties2.HasHardBorder = true;

            ButtonMoveTo2.HasHardBorder = true;
            ButtonMoveTo2.ButtonMenuStyle = ButtonMenuStyle.Raised;
            MenuButtonMoveTo2.ShowIconBorder = false;

            Loaded += Word2010BackstageInfo2_Loaded;
            OnAnimatedOut += Word2010BackstageInfo2_OnAnimatedOut;
        }

        void Word2010BackstageInfo2_OnAnimatedOut(object sender, EventArgs e)
        {
            // Hiding with instant false lets each menu animate closed, and ResetVisualStyle
            // returns its button to its default look, so the panel comes back with no menu open.
            MenuButtonSetPermissions2.Hide(instant: false);
            ButtonSetPermissions2.ResetVisualStyle();

            MenuButtonMoveTo2.Hide(instant: false);
            ButtonMoveTo2.ResetVisualStyle();
        }

        void Word2010BackstageInfo2_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
        }

        void ButtonSetPermissions_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonSetPermissions2, MenuButtonSetPermissions2);
        }

        void ButtonMoveTo_ButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowMenu(ButtonMoveTo2, MenuButtonMoveTo2);
        }

        void ShowMenu(FrameworkElement ele, Menu menu)
        {
            // Maps the button's top-left corner into MenuStackPanel's coordinate space, which is
            // the space the menu anchor is given in.
            Point sourcePoint = ele.TransformToVisual(MenuStackPanel).Transform(new Point());
            double y = sourcePoint.Y + ele.ActualHeight + 5;
            // If the menu's bottom would pass 502, it opens above the button instead. For example,
            // a button at Y=400 that is 30 high gives y=435, and with RealHeight 100 the total of
            // 535 exceeds 502, so the anchor becomes 400-30-23=347. Otherwise the menu opens 5
            // units below the button's bottom edge.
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
            FontManager.SetTextBlockFonts(InfoTitle2);
            FontManager.SetTextBlockFonts(PermissionTitle2);
            FontManager.SetTextBlockFonts(PermissionText2);
            FontManager.SetTextBlockFonts(MoveTitle2);
            FontManager.SetTextBlockFonts(MoveText2);
            FontManager.SetTextBlockFonts(PropertiesTitle2);
            FontManager.SetTextBlockFonts(PropertiesText2);
            FontManager.SetTextBlockFonts(PropertiesText22);

            // The XML path comes from a config key and is resolved inside
            // ConfigManager.ResourceZIP. ApplyRibbonMetaData runs only after base.Localize has
            // read the stream.
            string xmlPath = ConfigManager.GetXMLURI("2010RibbonBackstageInfo2");
            System.Windows.Resources.StreamResourceInfo streamInfo = Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(xmlPath, UriKind.Relative));
            base.Localize(streamInfo.Stream);

            ApplyRibbonMetaData();
        }

        void ClickRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickMe();
        }

        /// <summary>
        /// Until this is called, ClickRect does nothing on click. Each call adds another handler,
        /// so calling it twice makes ClickMe run twice per click.
        /// </summary>
        public void SetClickEvent()
        {
            ClickRect.MouseLeftButtonUp += ClickRect_MouseLeftButtonUp;
        }
    }
}
