/*
 * Step layout model with a container and an ordered list of item places; unlike ScreenModel,
 * IsBuiltIn has a private setter, so from outside SetIsBuiltIn is the only way to change it, and
 * only to true.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class StepModel
    {
        public StepModel()
        {
            ListStepItemPlace = new List<StepItemPlace>();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsBuiltIn { get; private set; }
        public UIContainerBase UIContainer { get; set; }
        public List<StepItemPlace> ListStepItemPlace { get; private set; }

        public void SetIsBuiltIn()
        {
            IsBuiltIn = true;
        }

        public void AddStepItemPlace(StepItemPlace stepItemPlace)
        {
            ListStepItemPlace.Add(stepItemPlace);
        }
    }
}
