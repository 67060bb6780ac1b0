/*
 * Code-behind for a WPF user control; the constructor loads its XAML-defined content via
 * InitializeComponent.
 */
using Melrivo.DataModel;
using Melrivo.Editor.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    public partial class Datas : UserControl
    {
        public Datas()
        {
            InitializeComponent();
        }
    }
}
