/*
 * Design-time combo box bound by Id to a table and one of its columns, with the selected row kept
 * as an object.
 */
using System;

namespace Melrivo.DataModel
{
    public class UIComboBox : UIFinalComponentBase
    {
        /// <summary>
        /// Leaves LastUpdateStruct at DateTime.MinValue, unlike the other constructors.
        /// </summary>
        public UIComboBox() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public UIComboBox( string name )
        {
            Name = name;
            LastUpdateStruct = DateTime.Now;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UIComboBox( string name, DataTable dt, DataTableColumnBase colToDisplay )
        {
            Name = name;
            // dt and colToDisplay must be non-null and should already have their Ids, since only
            // the Ids are stored.
            DataTableId = dt.Id;
            DisplayedColumnId = colToDisplay.Id;
            LastUpdateStruct = DateTime.Now;
        }

        public string DataTableId { get; set; }
        public DateTime LastUpdateStruct { get; private set; }
        public string DisplayedColumnId { get; set; }
        public DataTableRow SelectedRow { get; set; }

        /// <summary>
        /// Set the datatable associated with the Combobox
        /// </summary>
        public void SetDataTable( DataTable dt, DataTableColumnBase colToDisplay )
        {
            // Unlike the constructors, this does not refresh LastUpdateStruct.
            DataTableId = dt.Id;
            DisplayedColumnId = colToDisplay.Id;
        }
    }
}
