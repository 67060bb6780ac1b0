/*
 * Result types for finding where a text code or data item is used in an application. Both concrete
 * results fix the application at construction and gather hits in a private list filled through an
 * add method. SearchResultData also keeps the searched data, while SearchResultInUIComponents
 * keeps the condition name and request. A component hit records the application, revision, screen,
 * step and component where the match sits. SearchState starts as Init until a caller changes it.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public abstract class OneSearchResultInBase
    {
        protected OneSearchResultInBase()
        {
        }
    }
    public class OneSearchResultInUIComponent : OneSearchResultInBase
    {
        public string ConditionName { get; private set; }
        public Application Application { get; set; }
        public ApplicationRev ApplicationRev { get; set; }
        public Screen Screen { get; set; }
        public Step Step { get; set; }
        public UIComponentBase UIComponent { get; set; }
    }

    public abstract class SearchResultBase
    {
        public SearchResultBase(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }

        public SearchState SearchState { get; set; }
    }

    public class SearchResultData : SearchResultBase
    {
        private List<OneSearchResultInBase> _listSearchResultIn = new List<OneSearchResultInBase>();

        public SearchResultData(Application application, DataBase data) : base(application)
        {
            Data = data;
        }

        public DataBase Data { get; set; }

        /// <summary>
        /// Exposes the backing list itself rather than a copy, so it reflects later additions.
        /// </summary>
        public IEnumerable<OneSearchResultInBase> ListSearchResultIn { get { return _listSearchResultIn; } }

        public void AddSearchResultIn(OneSearchResultInBase searchResult)
        {
            _listSearchResultIn.Add(searchResult);
        }
    }

    public class SearchResultInUIComponents : SearchResultBase
    {
        private List<OneSearchResultInBase> _listSearchResultIn = new List<OneSearchResultInBase>();

        public SearchResultInUIComponents(Application application, string conditionName, SearchParam searchParam) : base(application)
        {
            ConditionName = conditionName;
            SearchParam = searchParam;
        }

        public string ConditionName { get; private set; }
        public SearchParam SearchParam { get; private set; }

        public IEnumerable<OneSearchResultInBase> ListSearchResultIn { get {return _listSearchResultIn ; } }

        /// <summary>
        /// Null and duplicate hits are stored as given.
        /// </summary>
        public void AddResult(OneSearchResultInBase searchResult)
        {
            _listSearchResultIn.Add(searchResult);
        }
    }
}
