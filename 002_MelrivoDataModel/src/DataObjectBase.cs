/*
 * Abstract base for structured data such as DataTable, adding nothing to DataBase.
 */
namespace Melrivo.DataModel
{
    public abstract class DataObjectBase : DataBase
    {
        public DataObjectBase() { }
    }
}
