/*
 * Checks the six 2003 screens opened from home: each shows its background, one menu bar and the
 * expected number of toolbars; menus drop down beneath their menu and submenus open beside it;
 * every command in the packaged Toolbars.xml that names a View leads to that 2010 view with its
 * item marked and comes back; and a second Localize keeps toolbars in place and working.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The 2003 screens: their toolbars, drop-downs and commands.
    /// </summary>
    public class Screen2003Tests
    {
        /// <summary>How many toolbars each screen's Localize builds.</summary>
        private static readonly Dictionary<string, int> ToolbarCounts = new Dictionary<string, int>
        {
            { "CalendarNewApptNewMenuCtrl", 4 }, { "MailReadMenuCtrl", 2 }, { "MailReplyMenuCtrl", 4 },
            { "CalendarNewApptMenuCtrl", 11 }, { "CalendarNewMeetingMenuCtrl", 10 }, { "ContactsExistingMenuCtrl", 11 },
        };

        /// <summary>The screen each bar of Toolbars.xml belongs to, by the end of its name.</summary>
        private static readonly Dictionary<string, string> BarScreens = new Dictionary<string, string>
        {
            { "MailNew", "CalendarNewApptNewMenuCtrl" }, { "MailRead", "MailReadMenuCtrl" }, { "MailReply", "MailReplyMenuCtrl" },
            { "NewAppointment", "CalendarNewApptMenuCtrl" }, { "CalendarNewMeeting", "CalendarNewMeetingMenuCtrl" }, { "ContactsExisting", "ContactsExistingMenuCtrl" },
        };

        [Fact]
        public void EachScreenShowsItsBackgroundMenuBarAndToolbars()
        {
            App app = Guide.StartPackaged();
            foreach (string screen in Guide.Screens2003)
            {
                app.Do("click " + screen);
                UIElement view = app.Current();
                Assert.IsType<BitmapImage>(((Image)app.Shown("ImageBackground")).Source);
                var toolbars = Guide.Under<Office2003ButtonMenuToolbar>(view);
                // The count comes from ToolbarCounts, so a toolbar that is built twice or not at
                // all shows up as a mismatch.
                Assert.Equal(ToolbarCounts[screen], toolbars.Count);
                // The menu bar is the single root toolbar; the rest hold buttons.
                Assert.Single(toolbars.OfType<Office2003RootMenuToolBar>());
                Assert.All(toolbars, t => Assert.NotEmpty(Guide.Under<MenuItem>(t)));
                // A single-kind toolbar must hold exactly one menu item.
                Assert.All(toolbars.OfType<Office2003ButtonMenuToolbarSingle>(), t => Assert.Single(Guide.Under<MenuItem>(t)));
                Assert.NotNull(app.Shown("TryAnother2"));
                app.Do("click TryAnother2");
            }
        }

        [Fact]
        public void MenusDropDownUnderTheirMenuAndSubMenusBeside()
        {
            App app = Guide.StartPackaged();
            foreach (string screen in Guide.Screens2003)
            {
                app.Do("click " + screen, "click MenubarFile");
                var view = (Office2003ControlBase)app.Current();
                var popups = (Canvas)view.FindName("ChildPopupCanvas");
                FrameworkElement file = app.Shown("MenubarFile"), fileNew = app.Shown("MenubarFileNew");
                // The File entry's top-left corner in the view's coordinates: the drop-down's left
                // must equal its X and its top must be its Y plus File's height, so with File at
                // (10, 20) and 22 high the drop-down sits at (10, 42).
                Point at = file.TransformToVisual(view).Transform(new Point());
                UIElement dropDown = Assert.Single(popups.Children);
                Assert.Equal(at.X, Canvas.GetLeft(dropDown));
                Assert.Equal(at.Y + file.ActualHeight, Canvas.GetTop(dropDown));

                app.Do("click MenubarFileNew");
                Point beside = fileNew.TransformToVisual(view).Transform(new Point());
                Assert.Equal(2, popups.Children.Count);
                // The submenu opens to the right of New, starting past New's left edge, with its
                // top level with New.
                Assert.True(Canvas.GetLeft(popups.Children[1]) > beside.X);
                Assert.Equal(beside.Y, Canvas.GetTop(popups.Children[1]));

                // Clicking another menu bar entry replaces both popups with that entry's one
                // drop-down, and New is no longer shown.
                app.Do("click MenubarEdit");
                Assert.Single(popups.Children);
                Assert.Null(app.Shown("MenubarFileNew"));
                app.Do("click TryAnother2");
            }
        }

        [Fact]
        public void EveryCommandShowsItsPlaceOnA2010ScreenAndComesBack()
        {
            App app = Guide.StartPackaged();
            XElement toolbars;
            // Reads the same en-US Toolbars.xml the app loaded from the packaged zip, so the loop
            // covers exactly the commands the screens were built from.
            using (Stream stream = Application.GetResourceStream(ConfigManager.ResourceZIP, new System.Uri("en-US/Toolbars.xml", System.UriKind.Relative)).Stream)
                toolbars = XElement.Load(stream);
            var reached = new HashSet<string>();
            foreach (XElement bar in toolbars.Elements("Toolbar"))
            {
                // A bar belongs to the screen whose BarScreens key ends its name, so a bar ending
                // in "MailRead" belongs to MailReadMenuCtrl; a name matching no key makes First
                // throw.
                string screen = BarScreens.First(s => ((string)bar.Attribute("Name")).EndsWith(s.Key)).Value;
                // Only elements with a View attribute are commands that lead to a 2010 view.
                foreach (XElement command in bar.Descendants().Where(c => c.Attribute("View") != null))
                {
                    // On these two screens this command shows the 2003 new-mail view instead, as
                    // NavigationTests checks.
                    if ((string)command.Attribute("Name") == "MenubarFileNewMailMessage" && (screen == "CalendarNewApptMenuCtrl" || screen == "ContactsExistingMenuCtrl"))
                        continue;
                    app.Do("click " + screen);
                    // The clicks run from the outermost menu down to the command: AncestorsAndSelf
                    // goes upward from the command, TakeWhile stops below the bar and Reverse puts
                    // them in order, such as MenubarFile, MenubarFileNew,
                    // MenubarFileNewMailMessage.
                    foreach (XElement step in command.AncestorsAndSelf().TakeWhile(e => e != bar).Reverse())
                        app.Do("click " + (string)step.Attribute("Name"));

                    var target = Assert.IsAssignableFrom<Office2010ControlBase>(app.Current());
                    Assert.Equal((string)command.Attribute("View"), target.Name);
                    // The Item attribute names what the 2010 view must mark; FindItem must find it
                    // as a Control in the Selected state.
                    var marked = Assert.IsAssignableFrom<Control>(target.FindItem((string)command.Attribute("Item")));
                    Assert.Equal("Selected", marked.VisualState);
                    reached.Add(target.Name);

                    // ClickRect must return to the 2003 screen it came from with all its popups
                    // closed.
                    app.Do("click ClickRect");
                    Assert.Equal(screen, ((FrameworkElement)app.Current()).Name);
                    Assert.Empty(((Panel)app.View<Office2003ControlBase>(screen).FindName("ChildPopupCanvas")).Children);
                    app.Do("click TryAnother2");
                }
            }
            // All commands together must reach exactly ten distinct 2010 views.
            Assert.Equal(10, reached.Count);
        }

        [Fact]
        public void ASecondLocalizeKeepsOneOfEachToolbarInPlaceAndWorking()
        {
            App app = Guide.StartPackaged();
            // The second Localize reads toolbars that name no Margin, so each keeps the one it has.
            var archive = new MemoryStream();
            // Copies the packaged zip's bytes, so the resource stream the app already read is left
            // untouched; the cast relies on that stream being a MemoryStream.
            archive.Write(((MemoryStream)ConfigManager.ResourceZIP.Stream).ToArray());
            // leaveOpen keeps the memory stream usable after the archive is disposed, and
            // disposing is what writes the updated zip, so ReadCompleted must come after this
            // block.
            using (var zip = new ZipArchive(archive, ZipArchiveMode.Update, true))
            {
                XDocument toolbars;
                using (Stream stream = zip.GetEntry("en-US/Toolbars.xml").Open())
                    toolbars = XDocument.Load(stream);
                toolbars.Descendants("Toolbar").Attributes("Margin").Remove();
                // The entry is deleted and created again to replace its content with the edited
                // document.
                zip.GetEntry("en-US/Toolbars.xml").Delete();
                using (Stream stream = zip.CreateEntry("en-US/Toolbars.xml").Open())
                    toolbars.Save(stream);
            }
            // Rewinds so the archive is read from its start.
            archive.Position = 0;
            ConfigManager.ReadCompleted(archive);
            foreach (string screen in Guide.Screens2003)
            {
                app.Do("click " + screen);
                var view = (Office2003ControlBase)app.Current();
                var margins = Guide.Under<Office2003ButtonMenuToolbar>(view).Select(t => t.Margin).ToList();

                view.Localize("en-US");
                var toolbars = Guide.Under<Office2003ButtonMenuToolbar>(view);
                // Comparing the whole margin lists also checks the count, so a second Localize
                // that added toolbars beside the old ones would fail here.
                Assert.Equal(margins, toolbars.Select(t => t.Margin));

                foreach (Office2003ButtonMenuToolbar toolbar in toolbars.Where(t => !(t is Office2003RootMenuToolBar)))
                {
                    // Each rebuilt button toolbar must still take a click on its first item and
                    // lead to a 2010 view.
                    Assert.True(Guide.Under<MenuItem>(toolbar)[0].DeliverClick());
                    Assert.IsAssignableFrom<Office2010ControlBase>(app.Current());
                    app.Do("click ClickRect");
                }
                app.Do("click TryAnother2");
            }
        }
    }
}
