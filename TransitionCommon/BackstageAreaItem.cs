using System.Windows;
using System.Windows.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// An entry of the backstage menu that opens an area of the page.
    /// </summary>
    public class BackstageAreaItem : Control
    {
        public string Text { get; set; }

        public void DeSelect()
        {
            VisualStateManager.GoToState(this, "Normal", true);
        }
    }
}
