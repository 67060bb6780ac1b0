/*
 * Named panel where a step item is placed.
 */
namespace Melrivo.DataModel
{
    public class StepItemPlace
    {
        public StepItemPlace() { }

        /// <summary>
        /// Panel name.
        /// </summary>
        public string PanelName { get; set; }

        public override string ToString()
        {
            // A null PanelName gives "Panel=" with nothing after it.
            return "Panel=" + PanelName;
        }
    }
}
