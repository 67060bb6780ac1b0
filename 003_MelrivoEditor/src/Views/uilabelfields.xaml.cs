/*
 * Code-behind for a WPF user control; the constructor loads its XAML-defined content via
 * InitializeComponent.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;


namespace Melrivo.Editor.Views
{
    public partial class UILabelFields : UserControl
    {
        public UILabelFields()
        {
            InitializeComponent();
        }
    }
}
