/*
 * Export bean for one step result, holding a job, a timer, a count and current, from and to value
 * objects.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
	public class StepResultBeanExport
	{
		public ExeStepJob ExeStepJob { get; set; }
		public ExeStepTimer ExeStepTimer { get; set; }
		public Count Count { get; set; }
		public ValueObject ValueObject_Current { get; set; }
		public ValueObject ValueObject_To { get; set; }
		public ValueObject ValueObject_From { get; set; }
	}

}
