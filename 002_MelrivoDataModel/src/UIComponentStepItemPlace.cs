/*
 * Pairs a design-time component with the step item place it occupies.
 */
namespace Melrivo.DataModel
{
    public class UIComponentStepItemPlace
    {
        public UIComponentBase UIComponent { get; set; }
        public StepItemPlace StepItemPlace { get; set; }

        public UIComponentStepItemPlace() { }
    }
}
