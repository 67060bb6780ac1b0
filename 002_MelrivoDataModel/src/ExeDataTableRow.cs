using System.Collections.Generic;

namespace Melrivo.DataModel
{
    /// <summary>
    /// Run-time copy of a table row, holding its own cells.
    /// </summary>
    public class ExeDataTableRow
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public ExeDataTableRow() { ListExeDataTableCell = new List<ExeDataTableCellBase>(); }

        /// <summary>
        /// Ctor
        /// </summary>
        public ExeDataTableRow(string dataTableRowId)
        {
            DataTableRowId = dataTableRowId;
            ListExeDataTableCell = new List<ExeDataTableCellBase>();
        }
        /// <summary>
        /// Initial DataTableRow on which this instance is based on.
        /// </summary>
        public string DataTableRowId { get; private set; }

        public List<ExeDataTableCellBase> ListExeDataTableCell { get; private set; }

        public void AddExeDataTableCell( ExeDataTableCellBase exeCell )
        {
            ListExeDataTableCell.Add(exeCell);
        }
    }
}
