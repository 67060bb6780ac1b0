namespace Melrivo.DataModel
{
    /// <summary>
    /// Simple value data.
    /// </summary>
    public abstract class DataValueBase : DataBase
    {
        /// <summary>
        /// Base for single-value data.
        /// </summary>
        public DataValueBase() { }
    }
}
