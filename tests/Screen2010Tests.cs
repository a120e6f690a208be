/*
 * Checks the 2010 views reached from 2003 commands: ribbon screens fade in with their captions and
 * the command's button marked, backstage pages show their texts and marked items, Info menus open
 * below or above their button, and FindItem finds items in its set order. Reach drives the clicks,
 * and Text reads a Text property by reflection because the shown elements differ in type.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Example;
using Infusion.Silverlight.Controls.Menu;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The 2010 screens, each reached from a 2003 command.
    /// </summary>
    public class Screen2010Tests
    {
        /// <summary>
        /// Opens the 2003 screen from home, clicks each name in order, and requires the result to
        /// be a 2010 view.
        /// </summary>
        private static Office2010ControlBase Reach(App app, string screen, params string[] clicks)
        {
            app.Do("click " + screen);
            app.Do(clicks.Select(c => "click " + c).ToArray());
            return Assert.IsAssignableFrom<Office2010ControlBase>(app.Current());
        }

        private static string Text(App app, string name)
        {
            object element = app.Shown(name);
            // Reflection lets one helper read Text from any element type; an element without a
            // Text property makes this throw.
            return (string)element.GetType().GetProperty("Text").GetValue(element);
        }

        [Theory]
        [InlineData("CalendarNewApptNewMenuCtrl", "ButtonSend", "MailCtrl2010", "RibbonButtonSend", "Send")]
        [InlineData("MailReadMenuCtrl", "ButtonReply", "MailReadCtrl2010", "RibbonButtonReply", "Reply")]
        [InlineData("CalendarNewApptMenuCtrl", "ButtonSaveClose", "CalendarMenuCtrl", "RibbonButtonSaveClose", "Save & Close")]
        [InlineData("ContactsExistingMenuCtrl", "ButtonDetails", "ContactsCtrl2010", "RibbonButtonDetails", "Details")]
        public void RibbonScreenFadesInWithItsCaptionsAndTheCommandMarked(string screen, string command, string view, string button, string caption)
        {
            App app = Guide.StartPackaged();
            // The target view already exists before it is reached, hidden at opacity 0; it must be
            // at 1 once reached and back at 0 after ClickRect.
            Assert.Equal(0, app.View<UIElement>(view).Opacity);

            Office2010ControlBase target = Reach(app, screen, command);
            Assert.Equal(view, target.Name);
            Assert.Equal(1, target.Opacity);
            var marked = (RibbonButton)app.Shown(button);
            Assert.Equal(caption, marked.Text);
            Assert.Equal("Selected", marked.VisualState);
            // The marked ribbon button refuses clicks, and Program.Command reports that as a
            // message rather than null.
            Assert.Equal("takes no click: " + button, Program.Command(app, "click " + button));

            app.Do("click ClickRect");
            Assert.Equal(screen, ((FrameworkElement)app.Current()).Name);
            Assert.Equal(0, target.Opacity);
        }

        [Fact]
        public void SavePageClickClearsTheMarkedAreaItem()
        {
            App app = Guide.StartPackaged();
            Reach(app, "MailReadMenuCtrl", "MenubarFile", "MenubarFileOpen");
            var area = (BackstageAreaItem)app.Shown("RibbonButtonMenuOpen3");
            // Open marks its backstage area item as Selected.
            Assert.Equal("Selected", area.VisualState);
            Assert.Equal("Save As", Text(app, "RibbonButtonMenuSaveAs3"));
            Assert.Equal("Open", area.Text);

            app.Do("click ClickRect");
            // ClickRect returns the area item to Normal as well as going back to the 2003 screen.
            Assert.Equal("Normal", area.VisualState);
            Assert.Equal("MailReadMenuCtrl", ((FrameworkElement)app.Current()).Name);
        }

        [Fact]
        public void HelpPageShowsItsTitlesAndEntries()
        {
            App app = Guide.StartPackaged();
            Reach(app, "CalendarNewApptNewMenuCtrl", "MenubarHelp", "MenubarHelpOfficeHelp");
            Assert.Equal("Support", Text(app, "HelpTitle"));
            Assert.Equal("Tools for Working With Office", Text(app, "ToolsTitle"));
            Assert.Equal("Microsoft Office Help", Text(app, "SupportHelp"));
            Assert.Equal("Selected", ((Control)app.Shown("SupportHelp")).VisualState);
            Assert.Equal("Check for Updates", Text(app, "ToolsUpdates"));
        }

        [Fact]
        public void OptionsPageShowsItsButtonAndMenuCaptions()
        {
            App app = Guide.StartPackaged();
            Reach(app, "CalendarNewApptNewMenuCtrl", "MenubarTools", "MenubarToolsOptions");
            string[] buttons = { "AddButton", "RemoveButton", "ButtonNewTab", "ButtonNewGroup", "ButtonRename", "ButtonReset", "ImportExport" };
            // Each caption must equal the string LibraryStringManager gives for the button's name,
            // and one is pinned below so that blank strings throughout could not pass.
            Assert.All(buttons, b => Assert.Equal(LibraryStringManager.GetStringByName(b), ((TextBlock)((Button)app.Shown(b)).Content).Text));
            Assert.Equal("Add >>", ((TextBlock)((Button)app.Shown("AddButton")).Content).Text);
            Assert.Equal("Notes and Journal", Text(app, "MenuOptionsNotesJournal"));
            Assert.Equal("Selected", ((Control)app.Shown("MenuOptionsMail")).VisualState);
        }

        [Fact]
        public void PrintPageShowsItsTextsAndCaptions()
        {
            App app = Guide.StartPackaged();
            Reach(app, "CalendarNewApptNewMenuCtrl", "MenubarFile", "MenubarFilePrint");
            Assert.Equal(new[] { "Print", "Print this item.", "Printer", "Settings" },
                new[] { "MailPrintTitle", "MailPrintText", "MailPrinterTitle", "MailSettingsTitle" }.Select(n => Text(app, n)));
            Assert.Equal("Selected", ((Control)app.Shown("MailButtonPrint")).VisualState);
            Assert.Equal("Memo Style", Text(app, "MailMemoStyle"));
        }

        [Fact]
        public void InfoPagesOpenTheirMenusUnderTheButtonAndCloseThemOnLeaving()
        {
            App app = Guide.StartPackaged();
            Office2010ControlBase info2 = Reach(app, "CalendarNewApptNewMenuCtrl", "MenubarFile", "MenubarFileProperties");
            // Each Info button must show as pressed, with its menu placed 5 from the top of its
            // canvas.
            foreach (string name in new[] { "SetPermissions2", "MoveTo2" })
            {
                app.Do("click Button" + name);
                Assert.Equal("Pressed", ((Control)app.Shown("Button" + name)).VisualState);
                Assert.Equal(5, Canvas.GetTop(app.Shown("MenuButton" + name)));
            }
            app.Do("click ClickRect");
            // After ClickRect the elements are no longer shown, so they are looked up with
            // FindName: both menus are collapsed and both buttons back to Normal.
            Assert.All(new[] { "SetPermissions2", "MoveTo2" }, name =>
            {
                Assert.Equal(Visibility.Collapsed, ((Menu)info2.FindName("MenuButton" + name)).Visibility);
                Assert.Equal("Normal", ((Control)info2.FindName("Button" + name)).VisualState);
            });

            app.Do("click TryAnother2");
            Office2010ControlBase info3 = Reach(app, "MailReadMenuCtrl", "MenubarFile", "MenubarFileMoveToFolder", "ButtonMoveTo3");
            Assert.Equal("Pressed", ((Control)app.Shown("ButtonMoveTo3")).VisualState);
            Assert.NotNull(app.Shown("MenuButtonMoveTo3"));
            app.Do("click ClickRect");
            Assert.Equal(Visibility.Collapsed, ((Menu)info3.FindName("MenuButtonMoveTo3")).Visibility);
            Assert.Equal("Normal", ((Control)info3.FindName("ButtonMoveTo3")).VisualState);
        }

        [Fact]
        public void FindItemLooksByNameThenTagAndAsksTheRibbon()
        {
            App app = Guide.StartPackaged();
            var mail = app.View<Word2010ControlMail>("MailCtrl2010");

            // A name is found first, the same element FindName gives.
            Assert.Same(mail.FindName("MailApplicationNameTextBlock"), mail.FindItem("MailApplicationNameTextBlock"));
            Assert.Equal("RibbonButtonCut", ((FrameworkElement)mail.FindItem("RibbonButtonCut")).Name);
            // "Send" names no element but still finds RibbonButtonSend, and the static lookup
            // below finds no RibbonButtonCut, so ribbon buttons are found only through the view's
            // own FindItem.
            Assert.Equal("RibbonButtonSend", ((FrameworkElement)mail.FindItem("Send")).Name);
            Assert.Null(OfficeControlBase.FindItem(mail, "RibbonButtonCut"));
            Assert.Null(mail.FindItem("NoSuchItem"));
        }

        [Fact]
        public void InfoMenuOpensAboveTheButtonWhenItWouldPassTheBottom()
        {
            App app = Guide.StartPackaged();
            Reach(app, "CalendarNewApptNewMenuCtrl", "MenubarFile", "MenubarFileProperties");
            var title = (FrameworkElement)app.Shown("InfoTitle2");
            var button = (FrameworkElement)app.Shown("ButtonMoveTo2");
            var menu = (Menu)((FrameworkElement)app.Current()).FindName("MenuButtonMoveTo2");
            // Fixed heights make the menu's placement independent of layout: a 40-high button and
            // 100-high menu items.
            button.Height = 40;
            foreach (FrameworkElement item in menu.Items)
                item.Height = 100;

            title.Height = 100;
            app.Do("click ButtonMoveTo2");
            // With a 100-high title the menu fits below the button and its top is 145.
            Assert.Equal(145, Canvas.GetTop(menu));

            // A 200-high title moves the button down far enough that the menu would pass the
            // bottom, so it opens above the button, with its top at 137.
            title.Height = 200;
            app.Do("click ButtonMoveTo2");
            Assert.Equal(137, Canvas.GetTop(menu));
        }
    }
}
