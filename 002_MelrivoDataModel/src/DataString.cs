/*
 * Text data item whose Value starts as an empty string, not null.
 */
namespace Melrivo.DataModel
{
    public class DataString : DataValueBase
    {
        public DataString()
        {
            Value = "";
        }

        public string Value { get; set; }
    }
}
