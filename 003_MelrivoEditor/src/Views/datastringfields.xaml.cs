/*
 * Code-behind for a WPF user control; the constructor loads its XAML-defined content through
 * InitializeComponent.
 */
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    public partial class DataStringFields : UserControl
    {
        public DataStringFields()
        {
            InitializeComponent();
        }
    }
}
