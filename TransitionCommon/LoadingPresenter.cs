using System;
using System.Windows;
using System.Windows.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// Shows a loading text until the archive is loaded (at once if it already is), then the start
    /// page that Config.xml names.
    /// </summary>
    public class LoadingPresenter : UserControl
    {
        public LoadingPresenter()
        {
            Content = new TextBlock { Text = "Loading..." };
            if (ConfigManager.ResourceZIP != null)
                ShowStartPage(null, EventArgs.Empty);
            else
                ConfigManager.ResourcesLoaded += ShowStartPage;
        }

        private void ShowStartPage(object sender, EventArgs e)
        {
            ConfigManager.ResourcesLoaded -= ShowStartPage;
            Content = (UIElement)Activator.CreateInstance(Type.GetType(ConfigManager.StartPage, true));
        }
    }
}
