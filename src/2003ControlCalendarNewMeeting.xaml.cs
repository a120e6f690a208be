/*
 * Drives a calendar new-meeting page built in XAML. The constructor records the margins the XAML
 * gives the root and standard toolbars. Localize later swaps every toolbar for a fresh instance
 * loaded by bar name and culture, placed back in Word2003 with those margins. Each swap detaches
 * click handling from the old toolbar before removing it and attaches it to the new one after Init
 * and Load, and the ref parameters keep the fields pointing at the live instances. Click handlers
 * navigate with GoToView, taking the target from a sender's Tag, the parent view's name or a fixed
 * view name.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using Infusion.Silverlight.Controls;
using TransitionCommon;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Calendar_NewMeeting : Office2003ControlBase
    {
        /// <summary>
        /// Margin the XAML gives the root toolbar, read once in the constructor so every Localize
        /// call places the replacement toolbar where the designed one stood.
        /// </summary>
        private Thickness rootToolbarMargin;
        /// <summary>
        /// Same for the standard toolbar; the single-button toolbars instead carry their margin
        /// over from the instance being replaced.
        /// </summary>
        private Thickness standardToolbarMargin;

        public RootMenuToolbar_Calendar_NewMeeting()
        {

            InitializeComponent();
            // Read after InitializeComponent, which assigns the named elements; Localize later
            // replaces these elements, so the margins are captured here while the XAML instances
            // still exist.
            rootToolbarMargin = this.RootMenuToolbarCalendarNewMeeting.Margin;
            standardToolbarMargin = this.StandardToolbar.Margin;
        }
        #region Implementation of ITransitionPopupChildContainer

        /// <summary>
        /// Adds the element to ChildPopupCanvas and uses the point's coordinates as its left and
        /// top offsets on that canvas.
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            this.ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        #endregion

        /// <summary>
        /// Sets the background and text, then rebuilds the root toolbar, the standard toolbar and
        /// eight single-button toolbars, each from its own bar name and the given culture.
        /// </summary>
        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_Calendar_NewMeeting_Background.png");

            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Removes the menu bar from the main grid
            this.RemoveToolBarClickHandling(this.RootMenuToolbarCalendarNewMeeting);
            this.Word2003.Children.Remove(this.RootMenuToolbarCalendarNewMeeting);
            this.RootMenuToolbarCalendarNewMeeting = new Office2003RootMenuToolBar();
            this.RootMenuToolbarCalendarNewMeeting.VerticalAlignment = VerticalAlignment.Top;
            this.RootMenuToolbarCalendarNewMeeting.HorizontalAlignment = HorizontalAlignment.Left;
            this.RootMenuToolbarCalendarNewMeeting.Margin = rootToolbarMargin;
            // A ZIndex of 20000 puts the new root toolbar above any sibling in Word2003 with a
            // lower ZIndex.
            Canvas.SetZIndex(this.RootMenuToolbarCalendarNewMeeting, 20000);
            this.Word2003.Children.Add(this.RootMenuToolbarCalendarNewMeeting);
            // Init takes the bar name and culture and runs before Load, and click handling is
            // attached only after both have run.
            this.RootMenuToolbarCalendarNewMeeting.Init("RootMenuToolbarCalendarNewMeeting", culture);
            this.RootMenuToolbarCalendarNewMeeting.Load();
            this.AddToolBarClickHandling(this.RootMenuToolbarCalendarNewMeeting);

            // Passes the margin stored by the constructor, so the standard toolbar's position does
            // not depend on the instance being replaced.
            this.UpdateButtonToolBar(ref this.StandardToolbar, "StandardToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left, standardToolbarMargin);

            // The overload for single-button toolbars gives the new instance the margin of the
            // replaced one, and the next step writes that margin back.
            UpdateButtonToolBar(ref this.MeetingLabelToolbar, "LabelToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingLabelToolbar, this.MeetingLabelToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingAllDayToolbar, "AllDayToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingAllDayToolbar, this.MeetingAllDayToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingReminderToolbar, "ReminderToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingReminderToolbar, this.MeetingReminderToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingShowTimeToolbar, "ShowTimeToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingShowTimeToolbar, this.MeetingShowTimeToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingContactsToolbar, "ContactsToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingContactsToolbar, this.MeetingContactsToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingCategoriesToolbar, "CategoriesToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingCategoriesToolbar, this.MeetingCategoriesToolbar.Margin);
            UpdateButtonToolBar(ref this.MeetingPrivateToolbar, "PrivateToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingPrivateToolbar, this.MeetingPrivateToolbar.Margin);


            UpdateButtonToolBar(ref this.MeetingSchedulingToolbar, "SchedulingToolbarCalendarNewMeeting", culture, HorizontalAlignment.Left);
            this.UpdateSingleButtonToolbarMargin(ref this.MeetingSchedulingToolbar, this.MeetingSchedulingToolbar.Margin);

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // When a ParentView is set, the Home button that navigates back to it is shown and row
            // 1 of the how-to grid gets a fixed height of 40 pixels.
            if (ParentView != null)
            {
                // Adjust the row and make the HomeButton visible
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40);
                btnHome.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The ref parameter lets the caller's field be replaced by the new toolbar. Passed by
        /// value, the field would still refer to the toolbar just removed from Word2003.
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

        /// <summary>
        /// Same order as the standard toolbar rebuild, but the new toolbar keeps the margin of the
        /// one it replaces.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbarSingle toolbar, string barName, string culture, HorizontalAlignment hortAlign)
        {
            // Read before the reference is overwritten, since a newly created toolbar would
            // otherwise start with a zero margin.
            Thickness margin = toolbar.Margin;
            // Removes the menu bar from the main grid
            this.RemoveToolBarClickHandling(toolbar);
            this.Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbarSingle();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            this.Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            this.AddToolBarClickHandling(toolbar);
        }

        private void UpdateSingleButtonToolbarMargin(ref Office2003ButtonMenuToolbarSingle toolbar, Thickness margin)
        {
            toolbar.Margin = margin;
        }

        protected void NavToChild(object sender, System.EventArgs e)
        {
            // Wraps the call in a new RoutedEventArgs so it reaches the private overload, which
            // does not read the argument.
            NavToChild(sender, new RoutedEventArgs());
        }

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;

            // A sender that is not a FrameworkElement is ignored.
            if (element != null)
            {
                // The sender's Tag supplies the name of the target view, so every element wired to
                // this handler needs a Tag set.
                this.GoToView(this.Name, string.Empty, element.Tag.ToString());
            }
        }

        /// <summary>
        /// Navigates to the parent view by its Name. It then closes the root toolbar's menus
        /// whether or not a parent view was found.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            var element = this.GetParentView() as FrameworkElement;
            if (element != null)
            {
                // Gets the name of the parent object and goes to that View.
                this.GoToView(this.Name, string.Empty, element.Name);
            }

            this.RootMenuToolbarCalendarNewMeeting.closeMenus();
        }

        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            var toggleButton = sender as ToggleButton; 
            // A checked toggle button is put back into its IsChecked visual state after the
            // pointer leaves, with transitions enabled; an unchecked one is left as it is.
            if (toggleButton.IsChecked.Value)
            {
                VisualStateManager.GoToState(toggleButton, "IsChecked", true); 
            }
        }

        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            // Ignores the sender and navigates to the view named CalendarMenuCtrl.
            GoToView(this.Name, string.Empty, "CalendarMenuCtrl"); 
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With a null argument, overload resolution picks the RoutedEventArgs overload as the
            // more specific one, so this goes straight to the Tag-based navigation.
            NavToChild(sender, null); 
        }
    }
}
