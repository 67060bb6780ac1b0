/*
 * Code-behind for a WPF user control. The constructor loads the control's XAML-defined layout
 * through InitializeComponent, and the class also declares a handler for double-clicks on a list
 * view.
 */
using Melrivo.DataModel;
using Melrivo.Editor.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrivo.Editor.Core;

namespace Melrivo.Editor.Views
{
    public partial class ScreenDetail_StepsComponents : UserControl
    {
        public ScreenDetail_StepsComponents()
        {
            InitializeComponent();
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
