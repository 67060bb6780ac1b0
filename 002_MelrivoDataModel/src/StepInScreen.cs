/*
 * Links a step to a screen by Id with an order value; nothing here checks that orders are unique
 * or contiguous.
 */
namespace Melrivo.DataModel
{
	public class StepInScreen
	{
		public StepInScreen() 
        {

        }

        public StepInScreen( string screenId, string stepId, int order )
        {
            ScreenId = screenId;
            StepId = stepId;
            Order = order; 
        }

        public string Id { get; set; }
        public string ScreenId { get; set; }
        public string StepId { get; set; }
        public int Order { get; set; }
	}
}
