/*
 * Wraps a StepItemPlace for list display; Name is copied from PanelName once in the constructor,
 * so later renames do not show here.
 */
using MoellonToolkit.MVVMBase;
using Melrivo.DataModel;

namespace Melrivo.Editor.ViewModels
{
    public class ComponentPlaceInStepModelVM : ViewModelBase
    {
        public ComponentPlaceInStepModelVM(StepItemPlace itemPlace)
        {
            StepItemPlace = itemPlace;
            Name = StepItemPlace.PanelName;
        }

        public StepItemPlace StepItemPlace { get; private set; }

        public string Name { get; private set; }
    }

}
