/*
 * Rebuilds the root menu, standard, formatting and question toolbars on the Word2003 panel for a
 * given culture, and sends button clicks to other views through GoToView. The constructor records
 * the XAML margins of all four toolbars. Localize removes each original, builds its replacement
 * from a name key and the culture, places it at the recorded margin and rewires click handling.
 * Later calls such as closeMenus in the home handler act on the rebuilt instances, because
 * Localize reassigns the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TransitionCommon;
using System.Windows.Automation.Peers;
using Infusion.Silverlight.Controls;
using TransitionCommon.Views;


namespace WordTransitionHelper {
    public partial class RootMenuToolbar_Mail_Reply : Office2003ControlBase {

        /// <summary>
        /// For localization
        /// We must remove event handling from the existing toolbar so the
        /// pointers to the existing toolbar are freed up and can be garbage collected.  We can't just 
        /// remove the toolbar from the list because we need the same toolbar resource banners and each
        /// object can only have one parent.  
        /// This will also make our toolbars site translation friendly.
        /// </summary>
        Thickness rootToolbarMargin;
        Thickness questionToolbarMargin;
        Thickness standardToolbarMargin;
        Thickness formatToolbarMargin;

        public RootMenuToolbar_Mail_Reply() {           
             this.InitializeComponent();
             // Captured before any replacement takes place, so repeated Localize calls keep
             // putting the new toolbars at the positions the XAML gave the originals.
             rootToolbarMargin = RootMenuToolbarMailReply.Margin;
             questionToolbarMargin = QuestionToolbar.Margin;
             standardToolbarMargin = StandardToolbar.Margin;
             formatToolbarMargin = FormattingToolbar.Margin;
         }

        public override void AddChildWindow(FrameworkElement ele, Point point) {           
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void Localize(string culture) {
            
            this.ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_ReplyMail_BG.png");
            this.TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");
            // Click handling comes off before removal, and the new toolbar is on the panel before
            // Init and Load; handlers are attached last.
            RemoveToolBarClickHandling(this.RootMenuToolbarMailReply);
            
            this.Word2003.Children.Remove(this.RootMenuToolbarMailReply);
            this.RootMenuToolbarMailReply = new Office2003RootMenuToolBar();
            this.RootMenuToolbarMailReply.VerticalAlignment = VerticalAlignment.Top;
            this.RootMenuToolbarMailReply.HorizontalAlignment = HorizontalAlignment.Left;
            this.RootMenuToolbarMailReply.Margin = rootToolbarMargin;
            // A z-index of 20000 keeps the root menu toolbar above the sibling toolbars, which
            // stay at the default of zero.
            Canvas.SetZIndex(this.RootMenuToolbarMailReply, 20000);
            this.Word2003.Children.Add(this.RootMenuToolbarMailReply);
            RootMenuToolbarMailReply.Init("RootMenuToolbarMailReply", culture);
            RootMenuToolbarMailReply.Load();        
            AddToolBarClickHandling(this.RootMenuToolbarMailReply);

            
            UpdateButtonToolBar(ref this.StandardToolbar, "StandardToolbarMailReply", culture, HorizontalAlignment.Left, standardToolbarMargin); 
            UpdateButtonToolBar(ref this.FormattingToolbar, "FormattingToolbarMailReply", culture, HorizontalAlignment.Left, formatToolbarMargin);

            UpdateButtonToolBar(ref this.QuestionToolbar, "QuestionToolbarMailReply", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // Applied to the rebuilt instance; setting it before the rebuild would only touch the
            // toolbar that was discarded.
            this.QuestionToolbar.BackgroundOff = true;
          
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;
            // The home button appears, and row 1 of the how-to-use grid gets 40 pixels, only when
            // ParentView is set.
            if (ParentView != null) {
                this.gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = System.Windows.Visibility.Visible;
            }            
        }               

        /// <summary>
        /// The ref parameter makes the caller's field point at the new toolbar; without it the
        /// field would keep the removed one, and later calls would act on a toolbar no longer
        /// shown.
        /// </summary>
        void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, String barName, string culture, HorizontalAlignment hortAlign, Thickness margin) {
            RemoveToolBarClickHandling(toolbar);
            this.Word2003.Children.Remove(toolbar);

            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            this.Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
         }


        private void NavToChild(object sender, RoutedEventArgs e) {
            var element = sender as FrameworkElement;
            if (element != null) {
                // The sender's Tag must be set, and its string form is the name of the view
                // GoToView opens.
                GoToView(this.Name, string.Empty, element.Tag.ToString());
            }
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e) {
            // Navigation happens only if GetParentView yields a FrameworkElement, but the menus
            // are closed in every case.
            FrameworkElement ele = GetParentView() as FrameworkElement;
            if (ele != null) {
                GoToView(this.Name, string.Empty, ele.Name);
            }
            RootMenuToolbarMailReply.closeMenus();
        }

    }
}
