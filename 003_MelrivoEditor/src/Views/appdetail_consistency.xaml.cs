/*
 * Code-behind for the AppDetail_Consistency user control. It only loads its XAML, and its ListView
 * double-click handler has an empty body.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for AppDetail_Consistency.xaml
    /// </summary>
    public partial class AppDetail_Consistency : UserControl
    {
        public AppDetail_Consistency()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
