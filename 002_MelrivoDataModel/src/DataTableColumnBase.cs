/*
 * Abstract column; DataTable.AddColumn assigns Id, and callers set DataTableId and Name.
 */
namespace Melrivo.DataModel
{
    public abstract class DataTableColumnBase
    {
        public DataTableColumnBase() { }
        public string Id { get; set; }
        public string DataTableId
        { get; set; }
        public string Name { get; set; }
    }
}
