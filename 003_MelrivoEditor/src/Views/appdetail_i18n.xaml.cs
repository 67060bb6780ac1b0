/*
 * Code-behind for the AppDetail_I18n user control. It only loads its XAML, and its ListView
 * double-click handler has an empty body.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for AppDetail_I18n.xaml
    /// </summary>
    public partial class AppDetail_I18n : UserControl
    {
        public AppDetail_I18n()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }



    }
}
