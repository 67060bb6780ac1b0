using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour UCStart.xaml
    /// </summary>
    public partial class UCStart : UserControl
    {
        /// <summary>
        /// Code-behind only; behaviour lives in XAML and bindings.
        /// </summary>
        public UCStart()
        {
            InitializeComponent();
        }
    }
}
