/*
 * Searches every UI component of an application for those matching a caller-supplied condition and
 * gathers the hits into one result. The public SearchMatching walks each revision of the
 * application, loads its screens, then each screen's steps, then the components placed in each
 * step, with one private overload per level. Each overload passes the same result object down,
 * along with the path so far. A component that passes the condition is recorded with its
 * application, revision, screen and step, so a screen reached from two revisions yields one hit
 * per revision.
 */
using System;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common
{
    public class SearchInUIComponents
    {
        private IPrirevelReposit _prirevelReposit;

        public SearchInUIComponents(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        /// conditionName and searchParam are stored on the result; the same searchParam is then
        /// handed to condition for every component.
        /// </summary>
        public SearchResultInUIComponents SearchMatching(Application application, string conditionName,
            SearchParam searchParam, Func<SearchParam, UIComponentBase, bool> condition)
        {
            SearchResultInUIComponents result = new SearchResultInUIComponents(application, conditionName,
                searchParam);
            // Revisions are visited in the order of ListApplicationRevId, and hits are appended in
            // that traversal order.
            foreach (string applicationRevId in application.ListApplicationRevId)
            {
                ApplicationRev applicationRev =
                    _prirevelReposit.BinMgr.FindApplicationRevById(applicationRevId);
                SearchMatching(result, application, applicationRev, condition);
            }
            return result;
        }

        private void SearchMatching(SearchResultInUIComponents searchResult, Application application,
            ApplicationRev applicationRev, Func<SearchParam, UIComponentBase, bool> condition)
        {
            foreach (ScreenInAppRev screenInAppRev in applicationRev.ListScreenInAppRev)
            {
                Screen screen = _prirevelReposit.BinMgr.FindScreenById(screenInAppRev.ScreenId);
                SearchMatching(searchResult, application, applicationRev, screen, condition);
            }
        }

        private void SearchMatching(SearchResultInUIComponents searchResult, Application application,
            ApplicationRev applicationRev, Screen screen, Func<SearchParam, UIComponentBase, bool> condition)
        {
            foreach (StepInScreen stepInScreen in screen.ListStepInScreen)
            {
                Step step = _prirevelReposit.BinMgr.FindStepById(stepInScreen.StepId);
                SearchMatching(searchResult, application, applicationRev, screen, step, condition);
            }
        }

        private void SearchMatching(SearchResultInUIComponents searchResult, Application application,
            ApplicationRev applicationRev, Screen screen, Step step, Func<SearchParam, UIComponentBase, bool> condition)
        {
            foreach (UIComponentStepItemPlace uiComponentStepItemPlace in step.ListUIComponentStepItemPlace)
            {
                UIComponentBase component = uiComponentStepItemPlace.UIComponent;
                SearchMatching(searchResult, application, applicationRev, screen, step, component, condition);
            }
        }

        private void SearchMatching(SearchResultInUIComponents searchResult, Application application,
            ApplicationRev applicationRev, Screen screen, Step step, UIComponentBase component,
            Func<SearchParam, UIComponentBase, bool> condition)
        {
            // The condition gets the stored search parameter together with the component; a false
            // result skips the component and records nothing.
            if (!condition(searchResult.SearchParam, component))
                return;
            // Each hit is a new record carrying the full path, so identical components found in
            // different steps or revisions stay distinct.
            OneSearchResultInUIComponent result = new OneSearchResultInUIComponent();
            result.Application = application;
            result.ApplicationRev = applicationRev;
            result.Screen = screen;
            result.Step = step;
            result.UIComponent = component;
            searchResult.AddResult(result);
        }
    }
}
