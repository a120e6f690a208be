using System;
using System.Windows;

namespace TransitionCommon
{
    /// <summary>
    /// A 2003 screen: its toolbars' commands lead to their place on a 2010 screen.
    /// </summary>
    public abstract class Office2003ControlBase : OfficeControlBase, ITransitionPopupChildContainer
    {
        /// <summary>The name of the view that Start over goes back to.</summary>
        public string ParentView { get; set; }

        public virtual void AddChildWindow(FrameworkElement ele, Point point)
        {
        }

        public UIElement GetParentView()
        {
            return Host.FindName(ParentView) as UIElement;
        }

        public void AddToolBarClickHandling(Office2003ButtonMenuToolbar toolbar)
        {
            toolbar.ItemClicked += Toolbar_ItemClicked;
        }

        public void RemoveToolBarClickHandling(Office2003ButtonMenuToolbar toolbar)
        {
            toolbar.ItemClicked -= Toolbar_ItemClicked;
        }

        /// <summary>Shows the 2010 view the command names, with its key marked there.</summary>
        private void Toolbar_ItemClicked(object sender, EventArgs e)
        {
            var entry = (MenuItem)sender;
            GoToView(Name, entry.Item, entry.View);
        }
    }
}
