/*
 * Runtime step linked by Id to its Step, StepModel and owning ExeScreen, with its own runtime
 * container.
 */
namespace Melrivo.DataModel
{
    public class ExeStep
    {
        public string Id { get; set; }
        public string ExeScreenId { get; set; }
        public string StepId { get; set; }
        public string StepModelId { get; set; }
        public ExeUIContainerBase ExeUIContainer { get; set; }

        public ExeStep() { }

        public ExeStep(Step step, StepModel stepModel )
        {
            StepId = step.Id;
            // Id and ExeScreenId are left for the caller to set.
            StepModelId = stepModel.Id;
        }
    }
}
