/*
 * Runtime table cells: an abstract base located by column Id and runtime row Id, and a string
 * variant that carries the value.
 */
namespace Melrivo.DataModel
{
    public abstract class ExeDataTableCellBase
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public ExeDataTableCellBase() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeDataTableCellBase(string columnId, string exeRowId)
        {
            ColumnId = columnId;
            ExeRowId = exeRowId;
        }
        public string ColumnId { get; set; }
        public string ExeRowId { get; set; }
    }

    public class ExeDataTableCellString : ExeDataTableCellBase
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public ExeDataTableCellString() { }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeDataTableCellString( string columnId, string exeRowId, string value ) : base( columnId, exeRowId ) 
        {
            Value = value;
        }

        /// <summary>
        /// The parameterless constructor leaves this and both Ids null.
        /// </summary>
        public string Value { get; set; }

    }
}
