// Stand-in for the Silverlight runtime: controls, panels, shapes and buttons, as plain objects
// that hold their children and raise their events, with no templates or drawing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Models controls, panels, shapes and buttons as plain objects. Single-child slots and
    /// UIElementCollection set each child's VisualParent, and they raise Loaded when the parent is
    /// already under RootVisual. ButtonBase turns a delivered click into Click.
    /// </summary>
    public enum Orientation { Vertical, Horizontal }

    public class Control : FrameworkElement
    {
        /// <summary>The state VisualStateManager last put this control in.</summary>
        public string VisualState { get; internal set; } = "Normal";
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set { Replace(ref content, value); }
        }

        internal override IEnumerable<UIElement> VisualChildren => Single(content);
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set { Replace(ref content, value); }
        }

        internal override IEnumerable<UIElement> VisualChildren => Single(content);
    }

    /// <summary>Children of an element: adding one sets its parent and loads it when in the tree.</summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            owner.Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            UIElement.Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (UIElement item in this)
                UIElement.Detach(item);
            base.ClearItems();
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length) => element.Attached["Canvas.Left"] = length;
        public static double GetLeft(UIElement element) => element.GetAttached("Canvas.Left", 0.0);
        public static void SetTop(UIElement element, double length) => element.Attached["Canvas.Top"] = length;
        public static double GetTop(UIElement element) => element.GetAttached("Canvas.Top", 0.0);
        public static void SetZIndex(UIElement element, int value) => element.Attached["Canvas.ZIndex"] = value;
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1);
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public static void SetRow(FrameworkElement element, int value) => element.Attached["Grid.Row"] = value;
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }

        /// <summary>
        /// Unlike Silverlight, where a layout pass sets ActualHeight, this stub works it out on
        /// demand: the explicit Height, else the sum of the children's slots in a vertical panel,
        /// else 0.
        /// </summary>
        public override double ActualHeight => !double.IsNaN(Height) ? Height : Orientation == Orientation.Vertical ? Children.Sum(SlotHeight) : 0;

        /// <summary>The room a child takes in a vertical panel: none when collapsed.</summary>
        internal static double SlotHeight(UIElement child)
        {
            var fe = child as FrameworkElement;
            return fe == null || fe.Visibility == Visibility.Collapsed ? 0 : fe.ActualHeight + fe.Margin.Top + fe.Margin.Bottom;
        }
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get { return child; }
            set { Replace(ref child, value); }
        }

        internal override IEnumerable<UIElement> VisualChildren => Single(child);
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
        public FontSource FontSource { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; } = 11;
        public object FontWeight { get; set; }
        public Brush Foreground { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class Button : ButtonBase { }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>Takes the click it is given, marks it handled and raises Click.</summary>
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// A single delivered button-up raises Click here, while Silverlight's ButtonBase also
        /// needs the press and mouse capture first.
        /// </summary>
        internal override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            OnClick();
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        protected virtual void OnClick() { }
    }

    public class ToggleButton : ButtonBase
    {
        public bool? IsChecked { get; set; } = false;

        protected override void OnClick() => IsChecked = IsChecked != true;
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public class Rectangle : Shape { }
}
