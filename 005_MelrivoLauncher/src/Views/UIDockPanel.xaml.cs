using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour UIDockPanel.xaml
    /// </summary>
    public partial class UIDockPanel : UserControl
    {
        /// <summary>
        /// Code-behind only; behaviour lives in XAML and bindings.
        /// </summary>
        public UIDockPanel()
        {
            InitializeComponent();
        }
    }
}
