/*
 * Code-behind for a WPF user control; its constructor loads the XAML-defined content through
 * InitializeComponent.
 */
using Melrivo.Editor.ViewModels;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    public partial class UIComboBoxFields : UserControl
    {
        public UIComboBoxFields()
        {
            InitializeComponent();
        }
    }
}
