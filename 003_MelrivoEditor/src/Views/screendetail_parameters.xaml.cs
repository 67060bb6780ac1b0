/*
 * Code-behind for a WPF user control: the constructor loads its XAML layout through
 * InitializeComponent, and a list-view double-click handler is declared.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melrivo.Editor.Views
{
    public partial class ScreenDetail_Parameters : UserControl
    {
        public ScreenDetail_Parameters()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
