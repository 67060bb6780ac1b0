using System.Windows;

namespace Melrivo.UI.common.Views
{
    /// <summary>
    /// The About dialog; its DataContext is a DlgAboutVM.
    /// </summary>
    public partial class DlgAbout : Window
    {
        public DlgAbout()
        {
            InitializeComponent();
        }
    }
}
