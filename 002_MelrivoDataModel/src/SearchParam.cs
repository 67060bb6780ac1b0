/*
 * Search request for either a text code or a data item, chosen by constructor. The other field
 * stays null, and SearchType is not checked against it.
 */
namespace Melrivo.DataModel
{
    public class SearchParam
    {
        public SearchParam(SearchType searchType, TextCode textCode) { SearchType = searchType; TextCode = textCode; }
        public SearchParam(SearchType searchType, DataBase data) { SearchType = searchType; Data = data; }

        public SearchType SearchType { get; set; }
        public TextCode TextCode { get; set; }
        public DataBase Data { get; set; }
    }

}
