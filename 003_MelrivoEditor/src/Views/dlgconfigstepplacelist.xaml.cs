/*
 * Code-behind for a WPF dialog window; the constructor loads its XAML-defined content via
 * InitializeComponent.
 */
using Melrivo.Editor.ViewModels;
using Melrivo.Launcher.Core;
using System.Windows;

namespace Melrivo.Editor.Views
{
    public partial class DlgConfigStepPlaceList : Window
    {
        public DlgConfigStepPlaceList()
        {
            InitializeComponent();
        }
    }
}
