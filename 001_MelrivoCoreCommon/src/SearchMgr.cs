/*
 * Creates one SearchInUIComponents over the given repository at construction and hands back that
 * same instance from a read-only property, so all callers of one SearchMgr share it.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common
{
    public class SearchMgr
    {
        private IPrirevelReposit _prirevelReposit;

        private SearchInUIComponents _searchInUIComponents; 

        public SearchMgr(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _searchInUIComponents = new SearchInUIComponents(_prirevelReposit);

        }

        public SearchInUIComponents SearchInUIComponents
        {
            get
            {
                return _searchInUIComponents;
            }
        }


    }
}
