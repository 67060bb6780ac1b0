/*
 * Code-behind for the AppliExecutionResults user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour AppliExecutionResults.xaml
    /// </summary>
    public partial class AppliExecutionResults : UserControl
    {
        public AppliExecutionResults()
        {
            InitializeComponent();
        }
    }
}
