/*
 * Code-behind for the UIGrid2Col1Line user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour UIGrid2Col1Line.xaml
    /// </summary>
    public partial class UIGrid2Col1Line : UserControl
    {
        public UIGrid2Col1Line()
        {
            InitializeComponent();
        }
    }
}
