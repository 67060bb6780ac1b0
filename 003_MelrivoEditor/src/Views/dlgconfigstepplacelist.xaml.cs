using Melrivo.Core.Common.Infos;
using Melrivo.Editor.ViewModels;
using Melrivo.Launcher.Core;
using Melrivo.Launcher.Core.Driver;
using System.Windows;

namespace Melrivo.Editor.Views
{
    public partial class DlgConfigStepPlaceList : Window
    {
        public DlgConfigStepPlaceList()
        {
            // Builds the dialog from its XAML before it can be shown.
            InitializeComponent();
        }
    }
}
