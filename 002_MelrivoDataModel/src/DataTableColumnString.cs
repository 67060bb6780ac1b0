/*
 * Concrete string column with no members beyond DataTableColumnBase.
 */
namespace Melrivo.DataModel
{
    public class DataTableColumnString : DataTableColumnBase
    {
        public DataTableColumnString() { }
    }
}
