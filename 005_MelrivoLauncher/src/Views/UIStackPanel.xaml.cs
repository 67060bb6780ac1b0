using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour UIStackPanel.xaml
    /// </summary>
    public partial class UIStackPanel : UserControl
    {
        /// <summary>
        /// Code-behind only; behaviour lives in XAML and bindings.
        /// </summary>
        public UIStackPanel()
        {
            InitializeComponent();
        }
    }
}
