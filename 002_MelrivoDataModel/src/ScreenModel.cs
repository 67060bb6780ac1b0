/*
 * Screen layout model with a container and places for the screen chain and steps; new models start
 * as not built in, dated from the local clock.
 */
using System;

namespace Melrivo.DataModel
{
    public class ScreenModel
    {
        public ScreenModel() 
        {
            IsBuiltIn = false;
            DTCreation = DateTime.Now;
        }

        public string Id { get; set; }
        public string Name { get; set; }

        public bool IsBuiltIn { get; set; }

        public UIContainerBase UIContainer { get; set; }
        public ScreenItemPlace PlaceScreenChain { get; set; }
        public ScreenItemPlace PlaceSteps { get; set; }
        public DateTime DTCreation { get; set; }

        public void SetIsBuiltIn()
        {
            // The public setter above can also set the flag back to false.
            IsBuiltIn = true;
        }

    }
}
