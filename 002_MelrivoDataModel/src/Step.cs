/*
 * Keeps each placement's UIComponent.Position equal to its index in the list. Both the add and
 * remove methods maintain this.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class Step
    {
        public Step()
        {
            ListUIComponentStepItemPlace = new List<UIComponentStepItemPlace>();
            Scope = ItemScopeRunning.Screen;
        }

        public string ApplicationId { get; set;  }
        public string Id { get; set; }
        public string StepModelId { get; set; }
        public string Name { get; set; }
        public  ItemScopeRunning Scope { get; set; }
        public List<UIComponentStepItemPlace> ListUIComponentStepItemPlace { get; private set; }
        public UIContainerBase UIContainer { get; set; }

        /// <summary>
        /// Position is taken from the count before the append, so it equals the new index; for
        /// example, with 3 items the new one gets Position 3.
        /// </summary>
        public void AddUIComponentStepItemPlace(UIComponentStepItemPlace componentPlace)
        {
            componentPlace.UIComponent.Position = ListUIComponentStepItemPlace.Count;
            ListUIComponentStepItemPlace.Add(componentPlace);
        }

        /// <summary>
        /// Uses the removed component's Position as its old index, then renumbers every later item.
        /// For example, removing Position 1 of 4 moves the former Positions 2 and 3 to 1 and 2.
        /// Removing the last item skips the renumbering.
        /// </summary>
        public bool RemoveUIComponentStepItemPlace(UIComponentStepItemPlace uiComponentStepItemPlace)
        {
            if (uiComponentStepItemPlace == null) return false;
            if (!ListUIComponentStepItemPlace.Contains(uiComponentStepItemPlace)) return false;

            var h = uiComponentStepItemPlace.UIComponent.Position;
            ListUIComponentStepItemPlace.Remove(uiComponentStepItemPlace);

            if (h == ListUIComponentStepItemPlace.Count) return true;
            while (h < ListUIComponentStepItemPlace.Count)
            {
                ListUIComponentStepItemPlace[h].UIComponent.Position = h;
                h++;
            }
            return true;
        }
    }

 
}
