using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TransitionCommon.Views;

namespace TransitionCommon
{
    /// <summary>
    /// A screen of the guide, held by a ViewHost.
    /// </summary>
    public abstract class OfficeControlBase : UserControl
    {
        public abstract void Localize(string culture);

        /// <summary>The ViewHost that shows this view.</summary>
        internal ViewHost Host
        {
            get
            {
                DependencyObject parent = this;
                while (parent != null && !(parent is ViewHost))
                    parent = VisualTreeHelper.GetParent(parent);
                return (ViewHost)parent;
            }
        }

        public void GoToView(string from, string item, string to)
        {
            Host.GoToView(from, item, to);
        }

        /// <summary>
        /// The element of this view whose Name is findName, else the one whose Tag is.
        /// </summary>
        public virtual DependencyObject FindItem(string findName)
        {
            return FindItem(this, findName);
        }

        /// <summary>
        /// The element under root whose Name is findName, else the one whose Tag is; nested user
        /// controls are not looked into.
        /// </summary>
        public static DependencyObject FindItem(UIElement root, string findName)
        {
            List<FrameworkElement> elements = Descendants(root).ToList();
            return elements.FirstOrDefault(e => e.Name == findName) ?? elements.FirstOrDefault(e => findName.Equals(e.Tag));
        }

        private static IEnumerable<FrameworkElement> Descendants(DependencyObject root)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var child = VisualTreeHelper.GetChild(root, i) as FrameworkElement;
                if (child == null)
                    continue;
                yield return child;
                if (!(child is UserControl))
                    foreach (FrameworkElement element in Descendants(child))
                        yield return element;
            }
        }
    }
}
