/*
 * Window shell for the application-revision test run. AppDlg creates it, sets its owner and
 * DataContext, and shows it modally.
 */
using Melrivo.UI.common.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for DlgTestRunApplicationRev.xaml
    /// </summary>
    public partial class DlgTestRunApplicationRev : Window
    {
        public DlgTestRunApplicationRev()
        {
            InitializeComponent();
        }
    }
}
