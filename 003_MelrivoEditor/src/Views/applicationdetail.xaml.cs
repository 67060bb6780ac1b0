/*
 * Code-behind for a WPF user control whose constructor loads the XAML-defined content via
 * InitializeComponent.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    public partial class ApplicationDetail : UserControl
    {
        public ApplicationDetail()
        {
            InitializeComponent();
        }
    }
}
