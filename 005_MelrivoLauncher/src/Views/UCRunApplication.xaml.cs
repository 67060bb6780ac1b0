/*
 * Code-behind for the UCRunApplication user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour UCRunApplication.xaml
    /// </summary>
    public partial class UCRunApplication : UserControl
    {
        public UCRunApplication()
        {
            InitializeComponent();
        }
    }
}
