// Replacement for the third-party Infusion.Silverlight.Controls library: only the members this
// project calls, written from its callers.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Infusion.Silverlight.Controls
{
    public enum ButtonMenuStyle { Default, Raised, SplitDropDown }
}

namespace Infusion.Silverlight.Controls.Menu
{
    /// <summary>A pop-up menu of MenuItems, hidden until shown at an anchor.</summary>
    [ContentProperty("Items")]
    public class Menu : StackPanel
    {
        public Menu()
        {
            Visibility = Visibility.Collapsed;
        }

        public UIElementCollection Items => Children;
        public bool ShowIconBorder { get; set; } = true;

        /// <summary>The sum of the items' heights.</summary>
        public double RealHeight => Items.OfType<FrameworkElement>().Sum(i => i.ActualHeight);

        public void Show(bool instant, Point anchor, bool modal)
        {
            Canvas.SetLeft(this, anchor.X);
            Canvas.SetTop(this, anchor.Y);
            Visibility = Visibility.Visible;
        }

        public void Hide(bool instant)
        {
            Visibility = Visibility.Collapsed;
        }
    }

    public class MenuItem : Control
    {
        public string Text { get; set; }
    }
}

namespace Infusion.Silverlight.Controls.Ribbon
{
    /// <summary>A ribbon button: a click presses it and raises ButtonClick.</summary>
    public class RibbonButton : Control
    {
        public string Text { get; set; }
        public ImageSource Image { get; set; }
        public bool HasHardBorder { get; set; }
        public ButtonMenuStyle ButtonMenuStyle { get; set; }
        public event MouseButtonEventHandler ButtonClick;

        public RibbonButton()
        {
            MouseLeftButtonUp += (sender, e) =>
            {
                e.Handled = true;
                VisualStateManager.GoToState(this, "Pressed", true);
                ButtonClick?.Invoke(this, e);
            };
        }

        public void ResetVisualStyle()
        {
            VisualStateManager.GoToState(this, "Normal", true);
        }
    }
}

namespace Infusion.Silverlight.GraphicsHelper
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public static class Placeholder { }
}

namespace Infusion.Silverlight.ImageEditor
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public static class Placeholder { }
}

namespace Infusion.Silverlight.IO
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public static class Placeholder { }
}

namespace Infusion.Silverlight.Web
{
    /// <summary>Placeholder: a using line names this namespace and nothing in it is called.</summary>
    public static class Placeholder { }
}
