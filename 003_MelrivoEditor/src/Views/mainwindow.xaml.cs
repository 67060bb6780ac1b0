/*
 * Main window code-behind that hands each close request to its view model and closes only when
 * that view model agrees.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows;


namespace Melrivo.Editor.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // The DataContext must be a MainWindowVM, otherwise this cast throws while the window
            // is closing.
            MainWindowVM vm = (MainWindowVM)this.DataContext;
            vm.RequestCloseWindowCmd.Execute(null);

            // The close is cancelled unless the command left IsWindowClosing true.
            e.Cancel = !vm.IsWindowClosing;
        }
    }
}
