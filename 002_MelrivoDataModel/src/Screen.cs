/*
 * A screen of an application, with its container, navigation chain, item placements and list of
 * step links. Scope defaults to application level.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
    public class Screen
    {
        public Screen()
        {
            ListStepInScreen = new List<StepInScreen>();
            Scope = ItemScopeRunning.Application;
        }

        public string ApplicationId { get; set; }
        public string Id { get; set;  }
        public string Name { get; set; }
        public string ScreenModelId { get; set; }
        public ItemScopeRunning Scope { get; set; }
        public UIContainerBase UIContainer { get; set;  }

        public ScreenItemPlace PlaceScreenChain { get; set; }
        public ScreenItemPlace PlaceSteps { get; set; }
        public ScreenChain ScreenChain { get; set; }

        public List<StepInScreen> ListStepInScreen { get; private set; }

        public void AddStepInScreen(StepInScreen stepInScreen)
        {
            ListStepInScreen.Add(stepInScreen);
        }

        /// <summary>
        /// Matches by Id rather than by reference, so another instance with the same Id removes the
        /// stored one. Only the first match is removed, and false means no match was found. Both
        /// the argument and the stored Ids must be non-null.
        /// </summary>
        public bool RemoveStepInScreen(StepInScreen stepInScreen)
        {
            var sis = ListStepInScreen.Where(s => s.Id.Equals(stepInScreen.Id)).FirstOrDefault();
            if (sis == null) return false;

            ListStepInScreen.Remove(sis);
            return true;
        }
    }
}
