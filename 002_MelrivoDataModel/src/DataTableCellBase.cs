/*
 * Abstract table cell located by the string Ids of its column and row.
 */
namespace Melrivo.DataModel
{
    public abstract class DataTableCellBase
    {
        public DataTableCellBase() { }

        public string ColumnId { get; set; }
        public string RowId { get; set; }
    }
}
