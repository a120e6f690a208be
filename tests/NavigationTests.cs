/*
 * Checks navigation from the home screen: each home button opens its 2003 screen with the
 * localized help texts, Start over returns home and closes any open menus, the New Mail commands
 * reach the shared new-mail view, and the calendar toggle visits the calendar view and comes back.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TransitionCommon;
using WordTransitionHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MainPage, the views it creates and the moves between them.
    /// </summary>
    public class NavigationTests
    {
        [Fact]
        public void HomeButtonsShowTheirScreensLocalizedWithStartOverOpen()
        {
            App app = Guide.StartPackaged();
            var buttons = Guide.Under<Button>(app.Shown("HomeCtrl"));
            // The visible home buttons must carry the screen names as Tags in exactly the order of
            // Screens2003.
            Assert.Equal(Guide.Screens2003, buttons.Select(b => b.Tag));
            Assert.All(buttons, b => Assert.NotEmpty((string)b.Content));

            foreach (string screen in Guide.Screens2003)
            {
                app.Do("click " + screen);
                var view = Assert.IsAssignableFrom<Office2003ControlBase>(app.Current());
                Assert.Equal(screen, view.Name);
                // ParentView records where Start over leads from this screen.
                Assert.Equal("HomeCtrl", view.ParentView);
                Assert.Equal("Click a command to see where it is now.", ((TextBlock)app.Shown("tbHowToUse")).Text);
                Assert.Equal("Start over", ((TextBlock)app.Shown("TryAnother2")).Text);
                Assert.Equal(40, ((Grid)view.FindName("gridHowToUse")).RowDefinitions[1].Height.Value);
                // Returning home before the next pass is needed, since the next home button is
                // only clickable from the home screen.
                app.Do("click TryAnother2");
            }
        }

        [Fact]
        public void StartOverGoesHomeWithTheScreensMenusClosed()
        {
            App app = Guide.StartPackaged();
            foreach (string screen in Guide.Screens2003)
            {
                app.Do("click " + screen, "click MenubarFile", "click MenubarFileNew");
                var popups = (Canvas)app.View<FrameworkElement>(screen).FindName("ChildPopupCanvas");
                // The File drop-down plus its New submenu make two popups.
                Assert.Equal(2, popups.Children.Count);

                app.Do("click TryAnother2");
                // Assert.Same checks that the same home view instance comes back rather than a
                // rebuilt one.
                Assert.Same(app.View<object>("HomeCtrl"), app.Current());
                Assert.Empty(popups.Children);
            }
        }

        [Fact]
        public void NewMailCommandsShowTheNewMailScreen()
        {
            App app = Guide.StartPackaged();
            // The view the New Mail Message command must reach is the one the
            // CalendarNewApptNewMenuCtrl home button opens.
            object newMail = app.View<object>("CalendarNewApptNewMenuCtrl");
            // Only these two screens send New Mail Message to this 2003 view, which is why
            // Screen2003Tests skips the command on them.
            foreach (string screen in new[] { "CalendarNewApptMenuCtrl", "ContactsExistingMenuCtrl" })
            {
                app.Do("click " + screen, "click MenubarFile", "click MenubarFileNew", "click MenubarFileNewMailMessage");
                Assert.Same(newMail, app.Current());
                app.Do("click TryAnother2");
            }
        }

        [Theory]
        [InlineData("CalendarNewApptMenuCtrl")]
        [InlineData("CalendarNewMeetingMenuCtrl")]
        [InlineData("ContactsExistingMenuCtrl")]
        public void CalendarToggleStaysCheckedAndNewButtonShowsTheNewMailScreen(string screen)
        {
            App app = Guide.StartPackaged();
            app.Do("click " + screen);
            var toggle = (ToggleButton)app.Shown("ToggleButton");

            // The toggle opens CalendarMenuCtrl and stays checked while it is shown.
            app.Do("click ToggleButton");
            Assert.Same(app.View<object>("CalendarMenuCtrl"), app.Current());
            Assert.True(toggle.IsChecked);
            // After returning with ClickRect and moving the pointer off, the toggle keeps its
            // IsChecked visual state instead of dropping back to normal.
            app.Do("click ClickRect", "leave ToggleButton");
            Assert.Same(app.View<object>(screen), app.Current());
            Assert.Equal("IsChecked", toggle.VisualState);

            // The same screen also shows a button named CalendarNewApptNewMenuCtrl that leads to
            // the new-mail view.
            Assert.IsType<Button>(app.Shown("CalendarNewApptNewMenuCtrl"));
            app.Do("click CalendarNewApptNewMenuCtrl");
            Assert.Same(app.View<object>("CalendarNewApptNewMenuCtrl"), app.Current());
            app.Do("click TryAnother2");
            Assert.Same(app.View<object>("HomeCtrl"), app.Current());
        }
    }
}
