/*
 * Shows a calendar new-appointment screen made of a root menu toolbar and several button toolbars
 * on the Word2003 panel, and moves between views through GoToView. The constructor records the
 * designer margins of three toolbars before anything is replaced. Localize then discards each
 * toolbar and builds a fresh one for the given culture at the same position, rewiring click
 * handling, and finally points one menu item at a child view. Navigation handlers take the target
 * view name from a control's Tag, from the parent view's Name, or from a fixed string.
 */
using System.Windows;
using System.Windows.Controls;
using TransitionCommon;
using Infusion.Silverlight.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System;
using Infusion.Silverlight.Controls.Menu;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_Calendar_NewAppointment : Office2003ControlBase
    {        
        /// <summary>
        /// Captured in the constructor because Localize replaces the controls these margins
        /// belonged to, so reading the fields' Margin later would give the freshly created
        /// controls' margins instead.
        /// </summary>
        private Thickness rootToolbarMargin;
        private Thickness questionToolbarMargin;
        private Thickness standardToolbarMargin;

        public RootMenuToolbar_Calendar_NewAppointment()
        {
            InitializeComponent();

            rootToolbarMargin = RootMenuToolbarCalendarNewAppointment.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
        }

        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // The point becomes Left/Top inside ChildPopupCanvas, so it must be in that canvas's
            // coordinates, not the page's.
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }
        
        public override void Localize(string culture)
        {
            ImageBackground.Source = ConfigManager.GetIcon("Images/Large/2003_NewCalendar_BG.png");                            
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");
            // Click handling is detached and the old root toolbar taken off the panel before its
            // replacement is added, so only the new instance is shown.
            RemoveToolBarClickHandling(RootMenuToolbarCalendarNewAppointment);
            Word2003.Children.Remove(RootMenuToolbarCalendarNewAppointment);
            RootMenuToolbarCalendarNewAppointment = new Office2003RootMenuToolBar();            
            RootMenuToolbarCalendarNewAppointment.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarCalendarNewAppointment.HorizontalAlignment = HorizontalAlignment.Left;
            // Taking the constructor-saved margin keeps the designer position across repeated
            // Localize calls.
            RootMenuToolbarCalendarNewAppointment.Margin = rootToolbarMargin;
            // A high ZIndex draws the root menu above panel siblings that keep the default ZIndex
            // of 0, including the toolbars added after it.
            Canvas.SetZIndex(RootMenuToolbarCalendarNewAppointment, 20000);
            Word2003.Children.Add(RootMenuToolbarCalendarNewAppointment);
            RootMenuToolbarCalendarNewAppointment.Init("RootMenuToolbarCalendarNewAppointment", culture);
            RootMenuToolbarCalendarNewAppointment.Load();
            AddToolBarClickHandling(RootMenuToolbarCalendarNewAppointment);

            // Only the standard and question toolbars get a margin saved in the constructor; the
            // single-button toolbars take theirs from the replaced control, which the overload
            // carries over to the new one.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref AppointmentLabelToolbar, "LabelToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            // By this point AppointmentLabelToolbar already refers to the new toolbar, so this
            // writes back the margin it already took over from the replaced one.
            UpdateSingleButtonToolbarMargin(ref AppointmentLabelToolbar, AppointmentLabelToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentAllDayToolbar, "AllDayToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentAllDayToolbar, AppointmentAllDayToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentReminderToolbar, "ReminderToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentReminderToolbar, AppointmentReminderToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentShowTimeToolbar, "ShowTimeToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentShowTimeToolbar, AppointmentShowTimeToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentContactsToolbar, "ContactsToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentContactsToolbar, AppointmentContactsToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentPrivateToolbar, "PrivateToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentPrivateToolbar, AppointmentPrivateToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentCategoriesToolbar, "CategoriesToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentCategoriesToolbar, AppointmentCategoriesToolbar.Margin);
            UpdateButtonToolBar(ref AppointmentSchedulingToolbar, "SchedulingToolbarCalendarNewAppointment", culture, HorizontalAlignment.Left);
            UpdateSingleButtonToolbarMargin(ref AppointmentSchedulingToolbar, AppointmentSchedulingToolbar.Margin);

            // Right-aligned, unlike the others, and placed by the saved margin; BackgroundOff
            // lands on the new instance because the ref call has already swapped the field.
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarNewAppointment", culture, HorizontalAlignment.Right, questionToolbarMargin);
            QuestionToolbar.BackgroundOff = true;

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // When ParentView is set, the home button is made visible and the second row of
            // gridHowToUse gets a fixed 40-pixel height; otherwise both stay as the markup defines
            // them.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40.0);                                
                btnHome.Visibility = Visibility.Visible; 
            }
            
            // Looked up on the new root toolbar, since the old one was discarded above. The Tag
            // holds the view name that NavToChild passes to GoToView; if no item with that name is
            // found, nothing is wired.
            TransitionCommon.MenuItem myChild = RootMenuToolbarCalendarNewAppointment.GetChildMenuItemRemoveClick("MenubarFileNewMailMessage");
            if (myChild != null)
            {
                myChild.Tag = "CalendarNewApptNewMenuCtrl";
                myChild.Clicked += NavToChild;
            }
        }
        
        /// <summary> 
        /// A generic function for updating a specified toolbar.
        /// </summary>
        /// <param name="toolbar"></param>
        /// <param name="barName">The bar's name that is to be used from the helper's XML file, e.g. the word 'PanelBar' would use the XML snippet: 'Toolbar Name="PanelBar'. </param>
        /// <param name="culture"></param>
        /// <param name="hortAlign"></param>
        /// <param name="margin"></param>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            // The ref parameter lets this method swap the caller's field to the new toolbar, so
            // code after the call acts on the control that is actually shown.
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);            
        }

        /// <summary>
        /// Same rebuild as the overload above, except the new toolbar keeps the margin of the one
        /// it replaces.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbarSingle toolbar, string barName, string culture, HorizontalAlignment hortAlign)
        {
            // Read before the swap, because after the ref reassignment below this variable refers
            // to the new control.
            Thickness margin = toolbar.Margin;
            RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbarSingle();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            AddToolBarClickHandling(toolbar);            
        }

        private void UpdateSingleButtonToolbarMargin(ref Office2003ButtonMenuToolbarSingle toolbar, Thickness margin)
        {
            toolbar.Margin = margin;
        }

        protected void NavToChild(object sender, EventArgs e)
        {
            // The target never reads the args, so the new RoutedEventArgs only serves to select
            // the RoutedEventArgs overload instead of calling this method again.
            NavToChild(sender, new RoutedEventArgs());
        }

        private void NavToChild(object sender, RoutedEventArgs e)
        {
            // Senders that are not FrameworkElements are ignored; for the rest, the Tag, such as
            // the one set in Localize, must hold the target view name, since it is converted with
            // ToString.
            FrameworkElement feSender = sender as FrameworkElement;

            if (feSender != null)
            {
                this.GoToView(this.Name, String.Empty, feSender.Tag.ToString());                
            }
        }

        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            // Goes to the parent view by its Name only when the parent is a FrameworkElement; the
            // root toolbar's menus are closed in either case.
            FrameworkElement fe = this.GetParentView() as FrameworkElement;
            if (fe != null)
                this.GoToView(Name, String.Empty, fe.Name);

            RootMenuToolbarCalendarNewAppointment.closeMenus();
        }

        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Primitives.ToggleButton senderButton = sender as System.Windows.Controls.Primitives.ToggleButton;
            // A checked button is put back into the IsChecked visual state when the pointer
            // leaves, so it keeps its checked look; unchecked buttons are left alone.
            if (senderButton.IsChecked.Value == true)
                VisualStateManager.GoToState(senderButton, "IsChecked", true);
        }

        #region Ribbon Tab Events
        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            this.GoToView(this.Name, String.Empty, "CalendarMenuCtrl");                
        }        
        #endregion

        #region Generic Events/Methods
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With null, C# picks the RoutedEventArgs overload as the more specific one; the args
            // do not matter because NavToChild reads only the sender's Tag.
            NavToChild(sender, null);
        }
        #endregion
    }
}
