/*
 * Code-behind for the ApplicationModels user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour ApplicationModels.xaml
    /// </summary>
    public partial class ApplicationModels : UserControl
    {
        public ApplicationModels()
        {
            InitializeComponent();
        }
    }
}
