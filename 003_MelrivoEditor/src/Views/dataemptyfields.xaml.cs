using System.Windows;
using System.Windows.Controls;

namespace Melrivo.Editor.Views
{
    /// <summary>
    /// Interaction logic for DataEmptyFields.xaml
    /// </summary>
    public partial class DataEmptyFields : UserControl
    {
        /// <summary>
        /// Markup only, with no logic behind it.
        /// </summary>
        public DataEmptyFields()
        {
            InitializeComponent();
        }
    }
}
