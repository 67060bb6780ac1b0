/*
 * Wraps a DataTable for list display; Name is read from whichever table DataTable holds at each
 * get.
 */
using MoellonToolkit.MVVMBase;
using Melrivo.DataModel;

namespace Melrivo.Editor.ViewModels
{
    public class DataTableInListVM : ViewModelBase
    {
        public DataTableInListVM(DataTable dataTable)
        {
            DataTable = dataTable;
        }

        public DataTable DataTable { get; set; }

        public string Name
        {
            get
            {
                return DataTable.Name;
            }
        }
    }

}
