/*
 * Runtime combo box holding copies of table rows, the Ids of the source table and displayed
 * column, and the currently selected row.
 */
using System;
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ExeUIComboBox : ExeUIFinalComponentBase
    {
        public ExeUIComboBox() 
        {
            ListExeDataTableRow = new List<ExeDataTableRow>();
        }

        public ExeUIComboBox(string uiComboBoxId, string name, bool exportIt)
            : base(uiComboBoxId, name, exportIt)
        {
            ListExeDataTableRow = new List<ExeDataTableRow>();
        }

        public string DataTableId { get; set; }
        /// <summary>
        /// Publicly settable here, unlike the private setter in UIComboBox.
        /// </summary>
        public DateTime LastUpdateStruct { get; set; }
        public string DisplayedColumnId { get; set; }

        public List<ExeDataTableRow> ListExeDataTableRow { get; private set; }
        /// <summary>
        /// Nothing here checks that this row belongs to ListExeDataTableRow.
        /// </summary>
        public ExeDataTableRow ExeDataTableRowSelected {get; set;}

        public void AddListExeDataTableRow( ExeDataTableRow row )
        {
            ListExeDataTableRow.Add( row );
        }


    }
}
