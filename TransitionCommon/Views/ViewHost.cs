using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TransitionCommon.Views
{
    /// <summary>
    /// Holds the views, outside the visual tree, and shows one at a time: the first at start.
    /// </summary>
    public class ViewHost : UserControl
    {
        private Control marked;

        public ViewHost()
        {
            Loaded += ViewHost_Loaded;
        }

        public List<UIElement> Views { get; } = new List<UIElement>();

        private void ViewHost_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= ViewHost_Loaded;
            foreach (OfficeControlBase view in Views.OfType<OfficeControlBase>())
                view.Localize(ConfigManager.Culture);
            Content = Views[0];
        }

        /// <summary>
        /// Shows the view named to in place of from, and marks to's element item as Selected.
        /// </summary>
        public void GoToView(string from, string item, string to)
        {
            (FindName(from) as Office2010ControlBase)?.AnimateOut();
            var target = (UIElement)FindName(to);
            Content = target;
            var target2010 = target as Office2010ControlBase;
            if (target2010 != null)
            {
                target2010.ReturnView = from;
                target2010.AnimateIn();
            }
            if (marked != null)
                VisualStateManager.GoToState(marked, "Normal", true);
            marked = string.IsNullOrEmpty(item) ? null : (target as OfficeControlBase)?.FindItem(item) as Control;
            if (marked != null)
                VisualStateManager.GoToState(marked, "Selected", true);
        }
    }
}
