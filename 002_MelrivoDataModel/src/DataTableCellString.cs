namespace Melrivo.DataModel
{
    public class DataTableCellString : DataTableCellBase
    {
        /// <summary>
        /// Default ctor.<br />
        /// Do not forget initializing string value.<br />
        /// ColumnId and RowId must be set
        /// </summary>
        public DataTableCellString() { }

        public string Value { get; set; }

        /// <summary>
        /// Returns "(null)" for a null value, so display never gets a null string.
        /// </summary>
        public override string ToString()
        {
            var str = "(null)";
            if ( Value != null ) str = Value;
            return str;
        }
    }
}
