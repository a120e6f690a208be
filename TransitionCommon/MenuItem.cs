using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TransitionCommon
{
    /// <summary>
    /// One entry of a 2003 toolbar or menu: a click opens its sub-entries, or, on a leaf, raises
    /// Clicked.
    /// </summary>
    public class MenuItem : FrameworkElement
    {
        public MenuItem()
        {
            MouseLeftButtonUp += (sender, e) =>
            {
                e.Handled = true;
                if (Entries.Count > 0)
                    Toolbar.OpenMenu(this);
                else
                    Clicked?.Invoke(this, EventArgs.Empty);
            };
        }

        public string Text { get; set; }
        public ImageSource Image { get; set; }

        /// <summary>The 2010 view this command leads to, and the key marked there.</summary>
        public string View { get; internal set; }
        public string Item { get; internal set; }

        public event EventHandler Clicked;

        internal Office2003ButtonMenuToolbar Toolbar;
        internal int Depth;
        internal readonly List<MenuItem> Entries = new List<MenuItem>();
    }
}
