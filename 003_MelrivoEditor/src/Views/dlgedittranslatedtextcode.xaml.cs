/*
 * Window shell for the translated-text editing dialog. It only loads its XAML; AppDlg sets its
 * owner and DataContext, and the view model closes it through DoCloseView.
 */
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.UI.common.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for DlgEditTranslatedTextCode.xaml
    /// </summary>
    public partial class DlgEditTranslatedTextCode : Window
    {
        public DlgEditTranslatedTextCode()
        {
            InitializeComponent();
        }
    }
}
