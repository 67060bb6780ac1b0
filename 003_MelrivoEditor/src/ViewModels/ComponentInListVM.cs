/*
 * Row view model for one UI component in a step's component list. Name, position, export flag and
 * place are read from the wrapped UIComponentStepItemPlace on each access rather than copied.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class ComponentInListVM : ViewModelBase
    {
        #region Members of the class
        Step _step;
        UIComponentStepItemPlace _componentPlace;
        ComponentType _componentType;
        #endregion

        #region Constructors of the class
        public ComponentInListVM(Step step, ComponentType componentType, UIComponentStepItemPlace componentPlace)
        {
            _step = step;
            _componentType = componentType;
            _componentPlace = componentPlace;
        }
        #endregion

        #region Properties of the class
        public Step StepParent
        {
            get { return _step; }
        }

        public UIComponentStepItemPlace UIComponentStepItemPlace
        {
            get
            {
                return _componentPlace;
            }
        }

        public StepItemPlace StepItemPlace
        {
            get
            {
                // StepItemPlace and Name are the only properties that check for a null place;
                // UIComponent, Position and ExportIt need a non-null one.
                if (_componentPlace == null)
                    return null;

                return _componentPlace.StepItemPlace;
            }
        }

        public UIComponentBase UIComponent
        {
            get
            {
                return _componentPlace.UIComponent;
            }
        }

        public int Position
        {
            get
            {
                return _componentPlace.UIComponent.Position;
            }
        }

        public string Name
        {
            get
            {
                if (_componentPlace == null)
                    return "";
                return _componentPlace.UIComponent.Name;
            }
            set
            {
                // Writes the component's name directly, with no save and no change notice.
                _componentPlace.UIComponent.Name = value;
            }
        }

        public string ComponentType
        {
            // Shows the enum member name of the type given to the constructor.
            get { return _componentType.ToString(); }
        }

        public string ExportIt
        {
            get
            {
                // Shows the component's export flag as "Y" or "N".
                if (_componentPlace.UIComponent.ExportIt)
                    return "Y";

                return "N";
            }
        }
        #endregion

    }
}
