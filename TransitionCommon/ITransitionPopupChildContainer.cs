using System.Windows;

namespace TransitionCommon
{
    /// <summary>
    /// A view that takes the drop-downs its toolbars open.
    /// </summary>
    public interface ITransitionPopupChildContainer
    {
        void AddChildWindow(FrameworkElement ele, Point point);
    }
}
