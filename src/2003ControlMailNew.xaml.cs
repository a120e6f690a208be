/*
 * Shows a 2003-style new-mail screen whose menu toolbar and three button toolbars are thrown away
 * and rebuilt each time `Localize` runs. The constructor records each toolbar's margin from the
 * markup. The rebuild uses those saved margins, so the replacements sit where the originals did.
 * Each replacement gets its bar name and culture through `Init`, then `Load`, and click handling
 * is reattached to it. Two handlers navigate. One goes to the view named by the clicked element's
 * `Tag`, and the other goes to the parent view.
 */
using System.Xml.Linq;
using System.Collections.Generic;

using System.Resources;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Resources;

using TransitionCommon;
using Infusion.Silverlight.Controls;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.IO;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Mail_New : Office2003ControlBase
    {

        /// <summary>
        /// Saved margins are reused for every rebuilt toolbar, because each new instance starts
        /// without the margin declared in markup.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;
        private Thickness formatToolbarMargin;

        public RootMenuToolbar_Mail_New()
        {
            InitializeComponent();

            // The margins are read right after `InitializeComponent`, while the named fields still
            // refer to the toolbars declared in markup.
            rootToolbarMargin = RootMenuToolbarMailNew.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            formatToolbarMargin = FormattingToolbar.Margin;

        }

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The element is added to the popup canvas first and then positioned in canvas
            // coordinates, so `point` is relative to `ChildPopupCanvas`.
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }


        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_NewMail_BG.png");

            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Click handling is taken off the old toolbar before it leaves the tree, and added to
            // the new one only after `Init` and `Load`. `UpdateButtonToolBar` repeats the same
            // pairing.
            RemoveToolBarClickHandling(this.RootMenuToolbarMailNew);
            this.MailNew2003.Children.Remove(RootMenuToolbarMailNew);
            RootMenuToolbarMailNew = new Office2003RootMenuToolBar();
            RootMenuToolbarMailNew.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarMailNew.HorizontalAlignment = HorizontalAlignment.Left;
            RootMenuToolbarMailNew.Margin = rootToolbarMargin;
            
            // A z-index of 20000 keeps the menu toolbar above the button toolbars. Those are added
            // afterwards with the default z-index and would otherwise draw over it.
            Canvas.SetZIndex(RootMenuToolbarMailNew, 20000);
            MailNew2003.Children.Add(RootMenuToolbarMailNew);
            // `Init` must receive the bar name and culture before `Load` builds the toolbar.
            RootMenuToolbarMailNew.Init("RootMenuToolbarMailNew", culture);
            RootMenuToolbarMailNew.Load();
            AddToolBarClickHandling(this.RootMenuToolbarMailNew);

            // The toolbar field is passed by `ref`, so the new instance created inside replaces
            // the field's value. Without `ref`, the field would keep pointing at the removed
            // toolbar.
            UpdateButtonToolBar(ref this.StandardToolbar, "StandardToolbarMailNew", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref this.FormattingToolbar, "FormattingToolbarMailNew", culture, HorizontalAlignment.Left, formatToolbarMargin);
            UpdateButtonToolBar(ref this.QuestionToolbar, "QuestionToolbarMailNew", culture, HorizontalAlignment.Right, questionToolbarMargin);
            // This is set after the rebuild because it belongs to the new instance; setting it
            // earlier would be lost with the old one.
            QuestionToolbar.BackgroundOff = true;
            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;


            // When a parent view exists, the home button is shown and row 1 of the how-to-use grid
            // is given a fixed height of 40.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Replaces one button toolbar with a fresh instance, using the given alignment and saved
        /// margin, and writes the new instance back through `toolbar`.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName,
            string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            RemoveToolBarClickHandling(toolbar);
            this.MailNew2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            
            MailNew2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// The sender's `Tag` names the target view, so every element wired to this handler needs a
        /// `Tag` set.
        /// </summary>
        private void NavToChild(object sender, RoutedEventArgs e)
        {
            FrameworkElement senderEle = sender as FrameworkElement;
            if (senderEle != null)
            {
                GoToView(this.Name, string.Empty, senderEle.Tag.ToString());
            }
        }

        /// <summary>
        /// Navigates to the parent view by its name, then closes any open root menus, even when no
        /// parent view was found.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            FrameworkElement feParent = this.GetParentView() as FrameworkElement;
            if (feParent != null)
            {
                GoToView(this.Name, string.Empty, feParent.Name);
            }

            RootMenuToolbarMailNew.closeMenus();
        }

    }
}
