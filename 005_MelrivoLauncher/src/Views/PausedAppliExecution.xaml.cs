/*
 * Code-behind for the PausedAppliExecution user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour PausedAppliExecution.xaml
    /// </summary>
    public partial class PausedAppliExecution : UserControl
    {
        public PausedAppliExecution()
        {
            InitializeComponent();
        }
    }
}
