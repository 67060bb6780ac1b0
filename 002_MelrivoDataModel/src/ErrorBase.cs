/*
 * Abstract error with a string code, a severity defaulting to Warning, and two text parameters
 * that default to empty strings.
 */
namespace Melrivo.DataModel
{
    public abstract class ErrorBase
    {
        public string Code;
        public ErrorLevel Level = ErrorLevel.Warning;
        public string Param = "";
        public string Param2 = "";

        /// <summary>
        /// Ctor
        /// </summary>
        public ErrorBase( string code )
        {
            Code = code;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public ErrorBase( string code, string param )
        {
            Code = code;
            // Param2 keeps its empty default here.
            Param = param;
        }
    }
}
