using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Infusion.Silverlight.Controls.Ribbon;

namespace TransitionCommon
{
    /// <summary>
    /// A 2010 screen: texts, pictures and keys come from its ribbon metadata,
    /// &lt;Ribbon&gt;&lt;Item Name Text Image Tag/&gt;...&lt;/Ribbon&gt;; a click on it goes back.
    /// </summary>
    public abstract class Office2010ControlBase : OfficeControlBase
    {
        private XElement metadata;

        /// <summary>The view this one was reached from.</summary>
        internal string ReturnView;

        public event EventHandler OnAnimatedOut;

        /// <summary>Gives each element the metadata names its text and picture.</summary>
        public void Localize(Stream stream)
        {
            using (stream)
                metadata = XElement.Load(stream);
            foreach (XElement item in metadata.Elements("Item"))
            {
                DependencyObject element = FindItem((string)item.Attribute("Name"));
                string text = (string)item.Attribute("Text");
                if (text != null)
                {
                    switch (element)
                    {
                        case TextBlock textBlock: textBlock.Text = text; break;
                        case ContentControl content: content.Content = text; break;
                        case RibbonButton button: button.Text = text; break;
                        case Infusion.Silverlight.Controls.Menu.MenuItem menuItem: menuItem.Text = text; break;
                        case BackstageAreaItem areaItem: areaItem.Text = text; break;
                    }
                }
                string image = (string)item.Attribute("Image");
                if (image != null)
                {
                    ImageSource icon = ConfigManager.GetIcon(image);
                    if (element is Image picture)
                        picture.Source = icon;
                    else if (element is RibbonButton button)
                        button.Image = icon;
                }
            }
        }

        /// <summary>Sets each item's Tag from the metadata: the key a 2003 command marks.</summary>
        public void ApplyRibbonMetaData()
        {
            if (metadata == null)
                return;
            foreach (XElement item in metadata.Elements("Item").Where(i => i.Attribute("Tag") != null))
            {
                if (FindItem((string)item.Attribute("Name")) is FrameworkElement element)
                    element.Tag = (string)item.Attribute("Tag");
            }
        }

        /// <summary>Goes back to the view this one was reached from.</summary>
        public void ClickMe()
        {
            GoToView(Name, string.Empty, ReturnView);
        }

        public void AnimateIn()
        {
            Opacity = 1.0;
            (FindName("RibbonIn") as Storyboard)?.Begin();
        }

        public void AnimateOut()
        {
            Opacity = 0.0;
            OnAnimatedOut?.Invoke(this, EventArgs.Empty);
        }
    }
}
