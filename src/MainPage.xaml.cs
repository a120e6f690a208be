using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TransitionCommon;
using TransitionCommon.Views;

namespace WordTransitionHelper
{
    /// <summary>
    /// The start page: creates every screen once and starts on HomeCtrl, whose buttons lead to the
    /// 2003 screens named by their Tags.
    /// </summary>
    public partial class MainPage : ViewHost
    {
        public MainPage()
        {
            InitializeComponent();

            foreach (Button button in HomeCtrl.Children.OfType<Button>())
                button.Content = LibraryStringManager.GetStringByName((string)button.Tag);

            Backstage3Ctrl.SetClickEvent();
            BackstageHelpCtrl.SetClickEvent();
            BackstageOptionsCtrl.SetClickEvent();
            BackstagePrintMailCtrl.SetClickEvent();
            BackstageInfo2Ctrl.SetClickEvent();
            BackstageInfo3Ctrl.SetClickEvent();
        }

        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            GoToView(HomeCtrl.Name, string.Empty, (string)((Button)sender).Tag);
        }
    }
}
