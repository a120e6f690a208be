using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// A 2003 toolbar built from &lt;Toolbar Name="..."&gt; of the culture's Toolbars.xml: an
    /// optional Margin, then Button, Menu and Item elements (Name, Text, optional Image, View,
    /// Item); Items nest for sub-menus.
    /// </summary>
    public class Office2003ButtonMenuToolbar : UserControl
    {
        private const double EntryHeight = 20;
        private const double DropDownWidth = 200;
        private readonly StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly List<(int Depth, StackPanel Panel)> dropDowns = new List<(int, StackPanel)>();
        private string barName;
        private string culture;

        /// <summary>Every entry of the bar, at any depth.</summary>
        protected readonly List<MenuItem> Entries = new List<MenuItem>();

        public Office2003ButtonMenuToolbar()
        {
            Content = bar;
        }

        /// <summary>Raised with the clicked entry as sender.</summary>
        public event EventHandler ItemClicked;

        public bool BackgroundOff { get; set; }

        public void Init(string barName, string culture)
        {
            this.barName = barName;
            this.culture = culture;
        }

        public void Load()
        {
            XElement toolbar = ConfigManager.ReadXml(culture + "/Toolbars.xml").Elements("Toolbar").First(t => (string)t.Attribute("Name") == barName);
            if (toolbar.Attribute("Margin") != null)
                Margin = Thickness.Parse((string)toolbar.Attribute("Margin"));
            foreach (XElement element in TopElements(toolbar))
                bar.Children.Add(CreateEntry(element, 0));
        }

        protected virtual IEnumerable<XElement> TopElements(XElement toolbar)
        {
            return toolbar.Elements();
        }

        private MenuItem CreateEntry(XElement element, int depth)
        {
            var entry = new MenuItem
            {
                Name = (string)element.Attribute("Name"),
                Text = (string)element.Attribute("Text"),
                View = (string)element.Attribute("View"),
                Item = (string)element.Attribute("Item"),
                Height = EntryHeight,
                Toolbar = this,
                Depth = depth,
            };
            if (element.Attribute("Image") != null)
                entry.Image = ConfigManager.GetIcon((string)element.Attribute("Image"));
            foreach (XElement child in element.Elements("Item"))
                entry.Entries.Add(CreateEntry(child, depth + 1));
            entry.Clicked += Entry_Clicked;
            Entries.Add(entry);
            return entry;
        }

        /// <summary>The default handling of a leaf's click.</summary>
        protected void Entry_Clicked(object sender, EventArgs e)
        {
            ItemClicked?.Invoke(sender, e);
            closeMenus();
        }

        /// <summary>
        /// Opens the entry's sub-entries as a drop-down of the enclosing view: under a bar entry,
        /// beside a drop-down entry. Drop-downs as deep or deeper close first.
        /// </summary>
        internal void OpenMenu(MenuItem entry)
        {
            CloseDropDowns(entry.Depth);
            DependencyObject container = this;
            while (!(container is ITransitionPopupChildContainer))
                container = VisualTreeHelper.GetParent(container);
            Point at = entry.TransformToVisual((UIElement)container).Transform(entry.Depth == 0 ? new Point(0, entry.ActualHeight) : new Point(DropDownWidth, 0));
            var dropDown = new StackPanel { Width = DropDownWidth };
            foreach (MenuItem child in entry.Entries)
                dropDown.Children.Add(child);
            dropDowns.Add((entry.Depth, dropDown));
            ((ITransitionPopupChildContainer)container).AddChildWindow(dropDown, at);
        }

        public void closeMenus()
        {
            CloseDropDowns(0);
        }

        private void CloseDropDowns(int depth)
        {
            foreach (var dropDown in dropDowns.Where(d => d.Depth >= depth).ToList())
            {
                dropDown.Panel.Children.Clear();
                (dropDown.Panel.Parent as Panel)?.Children.Remove(dropDown.Panel);
                dropDowns.Remove(dropDown);
            }
        }
    }

    /// <summary>A toolbar of one button: the first of its bar.</summary>
    public class Office2003ButtonMenuToolbarSingle : Office2003ButtonMenuToolbar
    {
        protected override IEnumerable<XElement> TopElements(XElement toolbar)
        {
            return toolbar.Elements().Take(1);
        }
    }

    /// <summary>The menu bar of a 2003 screen.</summary>
    public class Office2003RootMenuToolBar : Office2003ButtonMenuToolbar
    {
        /// <summary>
        /// The entry of that name anywhere in the bar, with its default click handling removed;
        /// null when absent.
        /// </summary>
        public MenuItem GetChildMenuItemRemoveClick(string name)
        {
            MenuItem entry = Entries.FirstOrDefault(e => e.Name == name);
            if (entry != null)
                entry.Clicked -= Entry_Clicked;
            return entry;
        }
    }
}
