/*
 * Drives a mail-reading page built in XAML. The constructor records the margins the XAML gives the
 * root and standard toolbars. Localize sets the background and text, then replaces both toolbars
 * with fresh instances loaded by bar name and culture at those margins. Each replacement has click
 * handling removed before the old toolbar leaves Word2003 and added after the new one's Init and
 * Load. Button handlers navigate with GoToView to a view named by the sender's Tag or by the
 * parent view.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Infusion.Silverlight.Controls;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Mail_Read : Office2003ControlBase
    {
        /// <summary>
        /// Captured once in the constructor, after InitializeComponent, so repeated Localize calls
        /// place the new root toolbar at the XAML margin rather than at the margin of whatever
        /// instance is current.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness standardToolbarMargin;

        public RootMenuToolbar_Mail_Read()
        {
            InitializeComponent();
            rootToolbarMargin = this.RootMenuToolbarMailRead.Margin;
            standardToolbarMargin = this.StandardToolbar.Margin;
        }

        #region Implementation of ITransitionPopupChildContainer

        /// <summary>
        /// Places the element on ChildPopupCanvas with the point as its left and top offsets.
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        #endregion

        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_ReadMail_BG.png");

            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Removes the menu bar from the main grid
            this.RemoveToolBarClickHandling(this.RootMenuToolbarMailRead);
            this.Word2003.Children.Remove(this.RootMenuToolbarMailRead);
            this.RootMenuToolbarMailRead = new Office2003RootMenuToolBar();
            this.RootMenuToolbarMailRead.VerticalAlignment = VerticalAlignment.Top;
            this.RootMenuToolbarMailRead.HorizontalAlignment = HorizontalAlignment.Left;
            this.RootMenuToolbarMailRead.Margin = rootToolbarMargin;
            // A ZIndex of 20000 keeps the new root toolbar above siblings in Word2003 with a lower
            // ZIndex.
            Canvas.SetZIndex(this.RootMenuToolbarMailRead, 20000);
            this.Word2003.Children.Add(this.RootMenuToolbarMailRead);
            this.RootMenuToolbarMailRead.Init("RootMenuToolbarMailRead", culture);
            this.RootMenuToolbarMailRead.Load();
            this.AddToolBarClickHandling(this.RootMenuToolbarMailRead);


            // Uses the margin stored by the constructor, so the new standard toolbar sits where
            // the XAML placed the first one.
            this.UpdateButtonToolBar(ref this.StandardToolbar, "StandardToolbarMailRead", culture, HorizontalAlignment.Left, standardToolbarMargin);

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // When a ParentView is set, the Home button is shown and row 1 of the how-to grid gets
            // a fixed height of 40 pixels.
            if (ParentView != null)
            {
                // Adjust the size of the grid and make the Home Button visible if we have a parent View
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;

            }
        }

        /// <summary>
        /// The ref parameter makes StandardToolbar refer to the new instance. Without it, the field
        /// would keep the toolbar just removed from Word2003.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            // Removes the menu bar from the main grid
            this.RemoveToolBarClickHandling(toolbar);
            this.Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            this.Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            this.AddToolBarClickHandling(toolbar);
        }

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (element != null)
            {
                // The sender's Tag must hold the name of the target view; senders that are not
                // FrameworkElements are ignored.
                this.GoToView(this.Name, string.Empty, element.Tag.ToString());
            }
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            var element = this.GetParentView() as FrameworkElement;
            if (element != null)
            {
                // Gets the name of the parent object and goes to that View.
                this.GoToView(this.Name, string.Empty, element.Name);
            }

            // Runs whether or not a parent view was found, so the root toolbar's menus are closed
            // on every Home click.
            this.RootMenuToolbarMailRead.closeMenus();
        }
    }
}
