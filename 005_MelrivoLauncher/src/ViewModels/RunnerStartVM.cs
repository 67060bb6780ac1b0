/*
 * Holds three list view models shown together: available applications, paused executions and
 * finished executions. Each child loads its data from the repository as it is constructed. Refresh
 * reloads all three in that order.
 */
using Melrivo.Launcher.Core;
using NLog;

namespace Melrivo.Launcher.ViewModels
{
    public class RunnerStartVM : UCBaseVM
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public RunnerStartVM()
            : base()
        {
            this.ApplicationModelsVM = new ApplicationModelsVM();
            this.PausedAppliExecutionVM = new PausedAppliExecutionVM();
            this.AppliExecutionResultsVM = new AppliExecutionResultsVM();

        }

        //--------------------------------
        public ApplicationModelsVM ApplicationModelsVM
        {
            get;
            set;
        }

        //--------------------------------
        public PausedAppliExecutionVM PausedAppliExecutionVM
        {
            get;
            set;
        }

        //--------------------------------
        public AppliExecutionResultsVM AppliExecutionResultsVM
        {
            get;
            set;
        }

        //--------------------
        public void Refresh()
        {
            // Each child's Refresh clears its list and its selection before reloading.
            this.ApplicationModelsVM.Refresh();
            this.PausedAppliExecutionVM.Refresh();
            this.AppliExecutionResultsVM.Refresh();
        }
    }//class
}
