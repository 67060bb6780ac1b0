/*
 * Application-scope data item holding one integer, 0 until set.
 */
namespace Melrivo.DataModel
{
    public class DataInt : DataValueBase
    {
        public DataInt() { }

        public int Value { get; set; }
    }
}
