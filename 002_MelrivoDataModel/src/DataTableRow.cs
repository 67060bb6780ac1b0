/*
 * Table row keyed by Id with its position, table and application Ids, and a list of cell objects
 * that it adds to and removes from.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
    public class DataTableRow
    {
        public DataTableRow()
        {
            ListDataCell = new List<DataTableCellBase>();
        }

        public string Id { get; set; }
        public string ApplicationId { get; set; }
        public string DataTableId { get; set; }
        public int Pos { get; set; }
        /// <summary>
        /// The public setter lets the whole cell list be replaced.
        /// </summary>
        public List<DataTableCellBase> ListDataCell { get; set; }

        public bool AddCell( DataTableCellBase cell )
        {
            // Null cells are refused with false, while duplicate cells are accepted.
            if ( cell == null ) return false;
            ListDataCell.Add( cell );
            return true;
        }

        public bool RemoveCell( DataTableCellBase cell )
        {
            if ( cell == null ) return false;
            // Reports false for null or absent cells; membership uses the cell's Equals.
            if (!ListDataCell.Contains(cell)) return false;
            ListDataCell.Remove( cell );
            return true;
        }
    }
}
