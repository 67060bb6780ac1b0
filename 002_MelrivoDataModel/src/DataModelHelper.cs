using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class DataModelHelper
    {
        /// <summary>
        /// Provide a corresponding ComponentType value for an UIComponent
        /// </summary>
        public static ComponentType GetComponentType(UIComponentBase component)
        {
            // UILabel is tested first; any unknown type also falls back to Label.
            if (component is UILabel) return ComponentType.Label;
            if (component is UIComboBox) return ComponentType.Combobox;
            if (component is UITextBox) return ComponentType.TextBox;
            if (component is UIRadioButton) return ComponentType.RadioButton;
            return ComponentType.Label;
        }

        /// <summary>
        /// List of valid data type<br />
        /// Does not contain DataType.None
        /// </summary>
        public static List<DataType> ListDataType()
        {
            // Built again on each call, so callers may change the returned list.
            var listDataType = new List<DataType>(); 
            listDataType.Add(DataType.DataString);
            listDataType.Add(DataType.DataTable);
            return listDataType;
        }

        /// <summary>
        /// List of valid UIOrientation<br />
        /// Does not contain UIOrientation.Undefined
        /// </summary>
        public static List<UIOrientation> ListUIOrientation()
        {
            // Built again on each call; Undefined is left out.
            var listUIOrientation = new List<UIOrientation>();
            listUIOrientation.Add(UIOrientation.Horizontal);
            listUIOrientation.Add(UIOrientation.Vertical);
            return listUIOrientation;
        }

        /// <summary>
        /// Get the DataType corresponding to the DataBase instance passed
        /// </summary>
        // The returned DataType cannot be .none
        public static DataType GetDataType(DataBase data )
        {
            // Any data that is not a table maps to DataString, including DataInt.
            if ( data is DataTable ) return DataType.DataTable;
            return DataType.DataString;
        }
    }
}
