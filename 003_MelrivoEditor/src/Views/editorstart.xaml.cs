/*
 * Code-behind for the start view. A double click on its ListView is forwarded to the
 * EditorStartVM's EditApplicationCmd, with the list view passed as the command parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrivo.Editor.ViewModels;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for EditorStart.xaml
    /// </summary>
    public partial class EditorStart : UserControl
    {
        public EditorStart()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The cast requires the DataContext to be an EditorStartVM; any other type throws
            // here.
            EditorStartVM vm = (EditorStartVM)this.DataContext;
            vm.EditApplicationCmd.Execute(sender);
        }

    }
}
