/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined content through
 * InitializeComponent, with no further logic here.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.Editor.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    public partial class ScreenDetail : UserControl
    {
        public ScreenDetail()
        {
            InitializeComponent();
        }
    }
}
