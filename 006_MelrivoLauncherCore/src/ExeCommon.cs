/*
 * Static helpers for data table cells: one reads a cell's value as text, the other copies a cell
 * under new column and row ids.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class ExeCommon
    {
        public static string GetExeDataTableCellValue(ExeDataTableCellBase cell)
        {
            if (cell is ExeDataTableCellString cellString)
            {
                return cellString.Value;
            }

            return "TODO:";
        }

        public static ExeDataTableCellBase CloneExeDataTableCell(string columnId, string rowSrcId, ExeDataTableCellBase exeCellToClone)
        {
            // Only string cells are copied; any other cell type gives null.
            if (exeCellToClone is ExeDataTableCellString cellString)
            {
                return new ExeDataTableCellString(columnId, rowSrcId, cellString.Value);
            }

            return null;
        }
    }
}
