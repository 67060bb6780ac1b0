using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour RunnerStart.xaml
    /// </summary>
    public partial class RunnerStart : UserControl
    {
        /// <summary>
        /// Code-behind only; behaviour lives in XAML and bindings.
        /// </summary>
        public RunnerStart()
        {
            InitializeComponent();
        }

    }
}
