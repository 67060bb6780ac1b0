/*
 * Main window whose close is routed through its MainWindowVM.
 */
using System.Windows;
using System.Windows.Controls;

using Melrivo.Launcher.ViewModels;

namespace Melrivo.Launcher.Views
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must be a MainWindowVM, which ShowViewMain sets, or the cast throws. The
        /// window closes only when the view model reports IsWindowClosing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ((MainWindowVM)DataContext).RequestCloseWindowCmd.Execute(null);
            if (((MainWindowVM)DataContext).IsWindowClosing)
                e.Cancel = false;
            else
                e.Cancel = true;
        }


    }
}
