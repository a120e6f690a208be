// Stand-in for the Silverlight runtime: the element tree, plain CLR properties and events, and only
// as much layout as ActualHeight and TransformToVisual need.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>
    /// Models the element tree with plain properties, with no layout pass. It keeps VisualParent
    /// links, attached values in a string-keyed dictionary and name scopes set by the XAML loader.
    /// TransformToVisual works from offsets walked up through the parents.
    /// </summary>
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextWrapping { NoWrap, Wrap }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        /// <summary>"u", "h,v" or "l,t,r,b", as XAML writes it.</summary>
        public static Thickness Parse(string text)
        {
            double[] v = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return v.Length == 1 ? new Thickness(v[0], v[0], v[0], v[0]) : v.Length == 2 ? new Thickness(v[0], v[1], v[0], v[1]) : new Thickness(v[0], v[1], v[2], v[3]);
        }
    }

    public struct GridLength
    {
        public GridLength(double pixels) { Value = pixels; IsAuto = false; }
        public double Value { get; private set; }
        public bool IsAuto { get; private set; }
        public static GridLength Auto => new GridLength { IsAuto = true };
        public static GridLength Parse(string text) => text == "Auto" ? Auto : new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class DependencyObject
    {
        /// <summary>The name scope of the XAML root that created this object, or its own as a root.</summary>
        internal IDictionary<string, object> NameScope;

        /// <summary>Attached property values, keyed "Owner.Property".</summary>
        internal readonly Dictionary<string, object> Attached = new Dictionary<string, object>();

        internal T GetAttached<T>(string key, T fallback) => Attached.TryGetValue(key, out object v) ? (T)v : fallback;
    }

    public class UIElement : DependencyObject
    {
        internal UIElement VisualParent;

        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1.0;
        public bool IsHitTestVisible { get; set; } = true;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseLeave;

        internal virtual IEnumerable<UIElement> VisualChildren => Enumerable.Empty<UIElement>();

        internal virtual void OnMouseLeftButtonUp(MouseButtonEventArgs e) { }

        /// <summary>
        /// Host-side: the user clicks this element. The click bubbles up until a handler marks it
        /// handled. A collapsed element, or one not hit-test visible itself or through an
        /// ancestor, takes no click; the result says whether it took it.
        /// </summary>
        public bool DeliverClick()
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
                if (e.Visibility == Visibility.Collapsed || !e.IsHitTestVisible)
                    return false;
            var args = new MouseButtonEventArgs { OriginalSource = this };
            Application.Guard(() =>
            {
                for (UIElement e = this; e != null && !args.Handled; e = e.VisualParent)
                {
                    e.OnMouseLeftButtonUp(args);
                    if (!args.Handled)
                        e.MouseLeftButtonUp?.Invoke(e, args);
                }
            });
            return true;
        }

        /// <summary>Host-side: the pointer leaves this element; delivered to it alone.</summary>
        public void DeliverMouseLeave()
        {
            Application.Guard(() => MouseLeave?.Invoke(this, new MouseEventArgs { OriginalSource = this }));
        }

        public GeneralTransform TransformToVisual(UIElement visual)
        {
            // Unlike Silverlight, the offset ignores render transforms, alignment, Grid rows and
            // horizontal StackPanels, so an element placed by any of those reports a position that
            // leaves them out.
            Point a = Offset(this), b = Offset(visual);
            return new GeneralTransform(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>Canvas.Left/Top, margins and vertical StackPanel offsets up to the root.</summary>
        private static Point Offset(UIElement element)
        {
            double x = 0, y = 0;
            for (UIElement e = element; e != null; e = e.VisualParent)
            {
                x += e.GetAttached("Canvas.Left", 0.0);
                y += e.GetAttached("Canvas.Top", 0.0);
                if (e is FrameworkElement fe)
                {
                    x += fe.Margin.Left;
                    y += fe.Margin.Top;
                }
                if (e.VisualParent is StackPanel panel && panel.Orientation == Orientation.Vertical)
                    y += panel.Children.TakeWhile(c => c != e).Sum(StackPanel.SlotHeight);
            }
            return new Point(x, y);
        }

        internal bool IsInTree
        {
            get
            {
                UIElement top = this;
                while (top.VisualParent != null)
                    top = top.VisualParent;
                return Application.Current != null && top == Application.Current.RootVisual;
            }
        }

        internal void Attach(UIElement child)
        {
            if (child == null)
                return;
            child.VisualParent = this;
            if (IsInTree)
                child.RaiseLoaded();
        }

        /// <summary>Puts value in a one-child slot: the old child leaves, the new one joins.</summary>
        internal void Replace<T>(ref T slot, T value) where T : class
        {
            Detach(slot as UIElement);
            slot = value;
            Attach(value as UIElement);
        }

        internal static IEnumerable<UIElement> Single(object child) => child is UIElement e ? new[] { e } : Enumerable.Empty<UIElement>();

        internal static void Detach(UIElement child)
        {
            if (child != null)
                child.VisualParent = null;
        }

        /// <summary>Raises Loaded on this element and everything under it.</summary>
        internal void RaiseLoaded()
        {
            List<UIElement> children = VisualChildren.ToList();
            (this as FrameworkElement)?.OnLoaded();
            foreach (UIElement child in children.Where(c => c.VisualParent == this))
                child.RaiseLoaded();
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public Thickness Margin { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public DependencyObject Parent => VisualParent;
        public event RoutedEventHandler Loaded;

        /// <summary>Height where set; else a vertical StackPanel's children summed; else 0.</summary>
        public virtual double ActualHeight => double.IsNaN(Height) ? 0 : Height;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });

        /// <summary>Looks in the name scope of the XAML root that holds this element.</summary>
        public object FindName(string name)
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
                if (e.NameScope != null)
                    return e.NameScope.TryGetValue(name, out object found) ? found : null;
            return null;
        }
    }

    /// <summary>
    /// Unlike Silverlight's ResourceDictionary, this is a plain Dictionary, so a lookup by key
    /// never searches MergedDictionaries.
    /// </summary>
    public class ResourceDictionary : Dictionary<object, object>
    {
        private Uri source;

        public Collection<ResourceDictionary> MergedDictionaries { get; } = new Collection<ResourceDictionary>();

        /// <summary>Setting it loads that XAML into this dictionary.</summary>
        public Uri Source
        {
            get { return source; }
            set
            {
                source = value;
                Markup.XamlLoader.Load(this, value);
            }
        }
    }

    /// <summary>Records each control's current state, which the host prints.</summary>
    public static class VisualStateManager
    {
        /// <summary>
        /// Unlike Silverlight, which returns false when the control's template has no such state,
        /// this records any name and always returns true.
        /// </summary>
        public static bool GoToState(Control control, string stateName, bool useTransitions)
        {
            control.VisualState = stateName;
            return true;
        }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs { }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Media
{
    public class GeneralTransform
    {
        private readonly double dx, dy;
        internal GeneralTransform(double dx, double dy) { this.dx = dx; this.dy = dy; }
        public Point Transform(Point point) => new Point(point.X + dx, point.Y + dy);
    }

    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.VisualParent;
        public static int GetChildrenCount(DependencyObject reference) => (reference as UIElement)?.VisualChildren.Count() ?? 0;
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => ((UIElement)reference).VisualChildren.ElementAt(childIndex);
    }
}
