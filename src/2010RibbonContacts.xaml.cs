using System.Windows;
using System.Windows.Controls;
using TransitionCommon;

namespace WordTransitionHelper
{
    /// <summary>
    /// The ribbon of the 2010 contact screen.
    /// </summary>
    public partial class Word2010RibbonContacts : UserControl
    {
        public Word2010RibbonContacts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button of this ribbon whose Name, else Tag, is findName; null when there is none.
        /// </summary>
        public DependencyObject FindObject(string findName)
        {
            return OfficeControlBase.FindItem(this, findName);
        }
    }
}
