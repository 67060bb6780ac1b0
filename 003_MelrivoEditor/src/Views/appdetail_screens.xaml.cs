/*
 * Code-behind for a WPF user control: the constructor loads its XAML layout through
 * InitializeComponent, and a list-view double-click handler is declared here.
 */
using Melrivo.Editor.Core;
using Melrivo.Editor.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melrivo.Editor.Views
{
    public partial class AppDetail_Screens : UserControl
    {
        public AppDetail_Screens()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
