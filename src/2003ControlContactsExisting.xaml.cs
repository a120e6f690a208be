/*
 * Rebuilds the root menu toolbar and the button toolbars on the Word2003 panel for a given
 * culture, and sends clicks on buttons and menu items to other views through GoToView. The
 * constructor records the XAML margins of three toolbars. Localize then removes each original
 * toolbar, builds its replacement from a name key and the culture, and puts it back at a recorded
 * or copied margin. Localize reassigns the toolbar fields, so later code, such as the home button
 * closing menus, acts on the rebuilt instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using System.Windows.Automation.Peers;
using Infusion.Silverlight.Controls;
using TransitionCommon.Views;


namespace WordTransitionHelper {
    public partial class RootMenuToolbar_ContactsExisting : Office2003ControlBase {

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


        public RootMenuToolbar_ContactsExisting() {
            this.InitializeComponent();
            // Read right after InitializeComponent, while the fields still hold the XAML toolbars.
            // Every later Localize call places its replacements by these original margins, not by
            // whatever margin a previous replacement had.
            rootToolbarMargin = RootMenuToolbarContactsExisting.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
        }

        public override void AddChildWindow(FrameworkElement ele, Point point) {
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        public override void Localize(string culture) {
          
            this.ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_Existing_Contact_Background.png");
            this.TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");
            // Handlers come off before the old toolbar leaves the panel, so its clicks no longer
            // reach this control. The new toolbar is added to the panel before Init and Load run,
            // and only after that does it get click handling.
            RemoveToolBarClickHandling(this.RootMenuToolbarContactsExisting);
            this.Word2003.Children.Remove(this.RootMenuToolbarContactsExisting);
            this.RootMenuToolbarContactsExisting = new Office2003RootMenuToolBar();
            this.RootMenuToolbarContactsExisting.VerticalAlignment = VerticalAlignment.Top;
            this.RootMenuToolbarContactsExisting.HorizontalAlignment = HorizontalAlignment.Left;
            this.RootMenuToolbarContactsExisting.Margin = rootToolbarMargin;
            // A z-index of 20000 draws the root menu toolbar above the sibling toolbars added
            // after it, which keep the default z-index of zero.
            Canvas.SetZIndex(this.RootMenuToolbarContactsExisting, 20000);
            this.Word2003.Children.Add(this.RootMenuToolbarContactsExisting);
            RootMenuToolbarContactsExisting.Init("RootMenuToolbarContactsExisting", culture);
            RootMenuToolbarContactsExisting.Load();
            AddToolBarClickHandling(RootMenuToolbarContactsExisting);

            // The standard and question toolbars take the margins captured in the constructor. The
            // contacts toolbars below use the single-button overload, which copies its margin from
            // the toolbar it replaces.
            UpdateButtonToolBar(ref this.StandardToolbar, "StandardToolbarContactsExisting", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref this.CEContactsToolbar, "ContactsToolbarContactsExisting", culture, HorizontalAlignment.Left);
            // The single-button overload takes no margin; the freshly created toolbar keeps the
            // one the XAML gave the replaced toolbar, and that margin is written back here.
            UpdateSingleButtonToolbarMargin(ref this.CEContactsToolbar, this.CEContactsToolbar.Margin);
            UpdateButtonToolBar(ref this.CECategoriesToolbar, "CategoriesToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CECategoriesToolbar, this.CECategoriesToolbar.Margin);
            UpdateButtonToolBar(ref this.CEPrivateToolbar, "PrivateToolbarContactsExisting", culture, HorizontalAlignment.Left);
             UpdateSingleButtonToolbarMargin(ref this.CEPrivateToolbar, this.CEPrivateToolbar.Margin);
            UpdateButtonToolBar(ref this.CEAddPicToolbar, "AddPicToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CEAddPicToolbar, this.CEAddPicToolbar.Margin);
            UpdateButtonToolBar(ref this.CEDetailsToolbar, "DetailsToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CEDetailsToolbar, this.CEDetailsToolbar.Margin);
            UpdateButtonToolBar(ref this.CEActivitiesToolbar, "ActivitiesToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CEActivitiesToolbar, this.CEActivitiesToolbar.Margin);
            UpdateButtonToolBar(ref this.CECertificatesToolbar, "CertificatesToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CECertificatesToolbar, this.CECertificatesToolbar.Margin);
            UpdateButtonToolBar(ref this.CEAllFieldsToolbar, "AllFieldsToolbarContactsExisting", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref this.CEAllFieldsToolbar, this.CEAllFieldsToolbar.Margin);

          
            UpdateButtonToolBar(ref this.QuestionToolbar, "QuestionToolbarContactsExisting", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // Set after the rebuild because the question toolbar is now a new instance; set any
            // earlier, the flag would land on the discarded toolbar.
            this.QuestionToolbar.BackgroundOff = true;
           

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;
            // Only when ParentView is set does row 1 of the how-to-use grid get 40 pixels and the
            // home button become visible.
            if (ParentView != null) {
                this.gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = System.Windows.Visibility.Visible;
            }

            // Looked up on the freshly built root toolbar, since the previous one was discarded
            // above. The item's Tag names the target view and NavToChild handles its Clicked
            // event, so picking it navigates there. When the lookup returns null, nothing is
            // wired.
            MenuItem mnuNewMessage = RootMenuToolbarContactsExisting.GetChildMenuItemRemoveClick("MenubarFileNewMailMessage");
            if (mnuNewMessage != null) {
                mnuNewMessage.Tag = "CalendarNewApptNewMenuCtrl";
                mnuNewMessage.Clicked += NavToChild;
            }

        }

        /// <summary>
        /// Detaches the old toolbar, removes it from the panel and writes a new top-aligned toolbar
        /// back through the ref parameter, so the caller's field points at the new instance before
        /// Init and Load run. Without ref, the field would keep the removed toolbar.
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


        /// <summary>
        /// Single-button variant. The new toolbar keeps the margin of the one it replaces.
        /// </summary>
        void UpdateButtonToolBar(ref Office2003ButtonMenuToolbarSingle toolbar, String barName, string culture, HorizontalAlignment hortAlign) {
            // Read before the variable is reassigned, because afterwards only the new toolbar,
            // with its default zero margin, is reachable.
            Thickness margin = toolbar.Margin;
            RemoveToolBarClickHandling(toolbar);
            this.Word2003.Children.Remove(toolbar);

            toolbar = new Office2003ButtonMenuToolbarSingle();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            this.Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        void UpdateSingleButtonToolbarMargin(ref Office2003ButtonMenuToolbarSingle toolbar, Thickness margin) {
            toolbar.Margin = margin;
        }


        /// <summary>
        /// Adapts Clicked, which supplies plain EventArgs, to the routed overload. Overload
        /// resolution picks the RoutedEventArgs version as the more specific match, so this method
        /// does not call itself.
        /// </summary>
        protected void NavToChild(object sender, EventArgs e) {
            NavToChild(sender, new RoutedEventArgs());
        }

        private void NavToChild(object sender, RoutedEventArgs e) {
             // The sender's Tag must be set, and its string form is the target view name. For
             // example, a Tag of "CalendarNewApptNewMenuCtrl" becomes GoToView(Name, "",
             // "CalendarNewApptNewMenuCtrl"). Senders that are not FrameworkElements are ignored.
             var element = sender as FrameworkElement;
             if (element != null) {              
                GoToView(this.Name, string.Empty, element.Tag.ToString());
             }

        }

        private void Button_ClickHome(object sender, RoutedEventArgs e) {
            
            // Navigates by the parent view's Name only when GetParentView yields a
            // FrameworkElement; the root toolbar's menus are closed either way.
            FrameworkElement ele = GetParentView() as FrameworkElement;
            if (ele!= null) {
                GoToView(this.Name, string.Empty, ele.Name);
            }
            RootMenuToolbarContactsExisting.closeMenus();
        }

        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e) {
            ToggleButton toggle = sender as ToggleButton;
            // A checked toggle is put back into the IsChecked visual state when the pointer leaves
            // it; unchecked toggles keep whatever state they reach on their own.
            if (toggle.IsChecked.Value) {
                VisualStateManager.GoToState(toggle, "IsChecked", true);
            }
        }

        private void ToggleButtonCalendar(object sender, RoutedEventArgs e) {
            GoToView(this.Name, string.Empty, "CalendarMenuCtrl");
        }  

        private void Button_Click(object sender, RoutedEventArgs e) {
            // A null argument still binds to the RoutedEventArgs overload as the more specific
            // one, and that overload never reads its event argument.
            NavToChild(sender, null);
        }

        
    }
}
