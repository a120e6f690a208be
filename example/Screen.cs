/*
 * Walks the visual tree depth first, parent before children, and Find and Print both read that
 * walk: Find picks one element for a command, and Print turns each element into a line from
 * Describe, indented by its depth.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Example
{
    /// <summary>
    /// What the page shows: every visible element under the root, in tree order.
    /// </summary>
    public static class Screen
    {
        public static IEnumerable<(FrameworkElement Element, int Depth)> Visible(DependencyObject root, int depth = 0)
        {
            var element = root as FrameworkElement;
            // A collapsed element, or a child that is not a FrameworkElement, ends the walk there,
            // so nothing beneath it is listed or found.
            if (element == null || element.Visibility != Visibility.Visible)
                yield break;
            yield return (element, depth);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                foreach (var child in Visible(VisualTreeHelper.GetChild(element, i), depth + 1))
                    yield return child;
        }

        /// <summary>The first element on the screen whose name, else Tag, else type name is name.</summary>
        public static FrameworkElement Find(DependencyObject root, string name)
        {
            List<FrameworkElement> shown = Visible(root).Select(v => v.Element).ToList();
            // Each pass searches the whole screen, so a type-name match wins only when no element
            // has that name or a string Tag equal to it.
            return shown.FirstOrDefault(e => e.Name == name) ?? shown.FirstOrDefault(e => name.Equals(e.Tag)) ?? shown.FirstOrDefault(e => e.GetType().Name == name);
        }

        /// <summary>One line an element: type, name, text, picture size, state, position.</summary>
        public static string Describe(FrameworkElement e)
        {
            var line = new List<string> { e.GetType().Name };
            if (!string.IsNullOrEmpty(e.Name))
                line.Add(e.Name);
            if (e.Tag != null)
                line.Add("tag=" + e.Tag);
            if ((e.GetType().GetProperty("Text")?.GetValue(e) ?? (e as ContentControl)?.Content) is string text && text.Length > 0)
                line.Add("\"" + text + "\"");
            // The ?? picks the property, not its value: on a type with a Source property that
            // holds no BitmapImage, the Image property is never read.
            if ((e.GetType().GetProperty("Source") ?? e.GetType().GetProperty("Image"))?.GetValue(e) is BitmapImage image)
                line.Add("[image " + image.PixelWidth + "x" + image.PixelHeight + "]");
            if (e is Control control && control.VisualState != "Normal")
                line.Add("(" + control.VisualState + ")");
            if (e.Opacity == 0)
                line.Add("(transparent)");
            if (Canvas.GetLeft(e) != 0 || Canvas.GetTop(e) != 0)
                line.Add("at " + Canvas.GetLeft(e) + "," + Canvas.GetTop(e));
            return string.Join(" ", line);
        }

        public static string Print(DependencyObject root)
        {
            // Two spaces per level: an element at depth 2 starts with four spaces.
            return string.Concat(Visible(root).Select(v => new string(' ', 2 * v.Depth) + Describe(v.Element) + "\n"));
        }
    }
}
