/*
 * Code-behind for a WPF user control: the constructor loads its XAML layout via
 * InitializeComponent, and a list-view double-click handler is declared here.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melrivo.Editor.Views
{
    public partial class ScreenDetail_ScreenChain : UserControl
    {
        public ScreenDetail_ScreenChain()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
