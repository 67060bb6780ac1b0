using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
    /// <summary>
    /// Table with columns.<br />
    /// Each column must have a different name.
    /// </summary>
    public class DataTable : DataObjectBase
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        public DataTable()
        {
            // Counters start at 0, so the first row gets Pos 1 and the first column Id "1".
            LastRowPos = 0;
            LastColId = 0;
            ListColumn = new List<DataTableColumnBase>();
            ListRowId = new List<string>();
        }

        /// <summary>
        /// Last row position (1-based)
        /// </summary>
        public int LastRowPos { get; set; }

        /// <summary>
        /// Last column Id
        /// </summary>
        public int LastColId { get; set; }

        /// <summary>
        /// List of columns
        /// </summary>
        public List<DataTableColumnBase> ListColumn { get; private set; }

        /// <summary>
        /// List of row Id
        /// </summary>
        public List<string> ListRowId { get; private set; }

        /// <summary>
        /// Add a column to the table.<br />
        /// The column's Id is up=dated with the new LastColId value.<br />
        /// The column's DataTableId must be set before calling it.
        /// </summary>
        public void AddColumn( DataTableColumnBase column )
        {
            // Column Ids are a running counter that is never reused; after adding 3 columns and
            // removing one, the next Id is "4".
            LastColId++;
            column.Id = LastColId.ToString();
            // Columns change the structure stamp; rows do not.
            SetLastUpdateStructNow();
            ListColumn.Add( column );
        }

        public void AddRow( DataTableRow row )
        {
            // Row positions also keep increasing after removals: rows at 1, 2, 3, remove 2, the
            // next is 4.
            LastRowPos++;
            row.Pos = LastRowPos;
            // Only the row Id is stored; row.Id must be set before the call, or a null is added.
            ListRowId.Add( row.Id );
        }

        public bool RemoveRow( string rowId )
        {
            // Removes only the first matching Id; Pos values of other rows are left unchanged.
            if (!ListRowId.Contains(rowId)) return false;
            ListRowId.Remove( rowId );
            return true;
        }

        public bool RemoveCol(DataTableColumnBase column)
        {
            if (column == null) return false;
            if (!ListColumn.Contains(column)) return false;
            ListColumn.Remove(column);
            SetLastUpdateStructNow();
            return true;
        }
    }
}
