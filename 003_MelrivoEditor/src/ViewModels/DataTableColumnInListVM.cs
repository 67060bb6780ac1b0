/*
 * Wraps a DataTableColumnString for list display; Name reads the column's name on every get, but
 * nothing here raises PropertyChanged for it.
 */
using MoellonToolkit.MVVMBase;
using Melrivo.DataModel;

namespace Melrivo.Editor.ViewModels
{
    public class DataTableColumnInListVM : ViewModelBase
    {
        public DataTableColumnInListVM(DataTableColumnString dataTableColumn)
        {
            DataTableColumn = dataTableColumn;
        }

        public DataTableColumnString DataTableColumn { get; set; }

        public string Name
        {
            get
            {
                return DataTableColumn.Name;
            }
        }
    }
}
