/*
 * Backs a dialog that sets the layout orientation of each named panel, or place, of a step. The
 * place list comes from the StepModel's StepItemPlace entries, and the orientation list holds
 * Vertical and Horizontal. Selecting a place reads that panel's current orientation from the
 * step's UIContainer through BuilderHelper. Selecting an orientation writes it back and saves the
 * step at once. CloseCmd marks the result Ok and asks the view to close through DoCloseView.
 * Because every change is saved as soon as it is chosen, a Cancel result does not undo earlier
 * changes.
 */
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    public class DlgConfigStepPlaceListVM : ViewModelBase
    {
        /// <summary>
        /// Stays Cancel unless CloseCmd runs, so closing the window any other way reports Cancel.
        /// </summary>
        private CommonDlgResult _dlgResult = CommonDlgResult.Cancel;
        private ICommand _closeCmd;

        private Step _step;
        private StepModel _stepModel;
        private PlaceNameInListVM _selectedPlaceName;
        private UIOrientationInListVM _selectedOrientation;
        private BuilderHelper _builderHelper;

        public DlgConfigStepPlaceListVM(StepModel stepModel, Step step)
        {
            _stepModel = stepModel;
            _step = step;
            this.ListPlaceName = new ObservableCollection<PlaceNameInListVM>();
            this.ListOrientation = new ObservableCollection<UIOrientationInListVM>();
            this.ListHorzAlignement = new ObservableCollection<UIOrientationInListVM>();
            this.ListVertAlignement = new ObservableCollection<UIOrientationInListVM>();
            // Built on the application's repository. Used to read and write panel orientations
            // inside the step's UIContainer.
            _builderHelper = new BuilderHelper(AppCtrlLocator.AppCtrl.PrirevelReposit);

            Init();
        }

        public CommonDlgResult DlgResult
        {
            get { return _dlgResult; }
        }

        public ObservableCollection<PlaceNameInListVM> ListPlaceName
        { get; private set; }

        public PlaceNameInListVM SelectedPlaceName
        {
            get => _selectedPlaceName;
            set
            {
                _selectedPlaceName = value;
                RaisePropertyChanged("SelectedPlaceName");
                // Refreshes the shown orientation for the newly chosen place.
                SelectOrientation();
            }
        }

        public ObservableCollection<UIOrientationInListVM> ListOrientation
        { get; private set; }

        public UIOrientationInListVM SelectedOrientation
        {
            get => _selectedOrientation;
            set
            {
                _selectedOrientation = value;
                // The chosen orientation is applied to the current place's panel, and the step is
                // saved before the notification goes out.
                SetUIOrientation(_selectedOrientation.UIOrientation);
                RaisePropertyChanged("SelectedOrientation");
            }
        }

        public ObservableCollection<UIOrientationInListVM> ListHorzAlignement
        { get; private set; }

        public ObservableCollection<UIOrientationInListVM> ListVertAlignement
        { get; private set; }

        /// <summary>
        /// Close the dialog box
        /// </summary>
        public ICommand CloseCmd
        {
            get
            {
                if (_closeCmd == null)
                {
                    _closeCmd = new RelayCommand(
                        (param) => DoClose(),
                        (param) => CanDoClose()
                    );
                }
                return _closeCmd;
            }
        }

        private bool CanDoClose()
        {
            return true;
        }

        private void DoClose()
        {
            _dlgResult = CommonDlgResult.Ok;
            // DoCloseView is set by the view. If it is unset, the result still becomes Ok but
            // nothing closes.
            DoCloseView?.Invoke();
        }

        public Action DoCloseView;

        private void Init()
        {
            this.ListPlaceName.Clear();
            // One row per place, in the model's order.
            foreach (StepItemPlace stepInPlace in _stepModel.ListStepItemPlace)
            {
                PlaceNameInListVM placeNameInListVM = new PlaceNameInListVM(stepInPlace);
                this.ListPlaceName.Add(placeNameInListVM);
            }

            UIOrientationInListVM orientationInListVM;
            orientationInListVM = new UIOrientationInListVM(UIOrientation.Vertical);
            this.ListOrientation.Add(orientationInListVM);
            orientationInListVM = new UIOrientationInListVM(UIOrientation.Horizontal);
            this.ListOrientation.Add(orientationInListVM);

            // Requires at least one place, since index 0 is taken. The setter loads that place's
            // orientation.
            this.SelectedPlaceName = ListPlaceName[0];
            SelectOrientation();
        }

        private void SelectOrientation()
        {
            // This default is only the initial value for the out argument;
            // GetUIContainerOrientation supplies the real one.
            UIOrientation uiOrientation = new UIOrientation();
            _builderHelper.GetUIContainerOrientation(_step.UIContainer, _selectedPlaceName.StepItemPlace.PanelName, out uiOrientation);
            // Assigns the backing field instead of the property, so loading a place's orientation
            // does not write it back or save the step. If the panel's orientation is not in the
            // list, the selection becomes null.
            this._selectedOrientation = this.ListOrientation.Where(o => o.UIOrientation == uiOrientation).FirstOrDefault();
            RaisePropertyChanged("SelectedOrientation");
        }

        private void SetUIOrientation(UIOrientation uiOrientation)
        {
            _builderHelper.SetUIContainerOrientation(_step.UIContainer, _selectedPlaceName.StepItemPlace.PanelName, uiOrientation);
            // Each change is saved to the repository at once through the binary manager.
            AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.UpdateStep(_step);
        }
    }


    /// <summary>
    /// List row showing a place by its panel name.
    /// </summary>
    public class PlaceNameInListVM : ViewModelBase
    {
        private StepItemPlace _stepInPlace;
        public PlaceNameInListVM(StepItemPlace stepInPlace)
        {
            _stepInPlace = stepInPlace;
        }

        public StepItemPlace StepItemPlace
        {
            get
            {
                return _stepInPlace;
            }
        }

        public string Name
        { get { return _stepInPlace.PanelName; } }
    }

    /// <summary>
    /// List row showing an orientation by its enum name.
    /// </summary>
    public class UIOrientationInListVM : ViewModelBase
    {
        private UIOrientation _orientation;
        public UIOrientationInListVM(UIOrientation orientation)
        {
            _orientation = orientation;
        }

        public UIOrientation UIOrientation
        {
            get
            {
                return _orientation;
            }
        }

        public string Name
        { get { return _orientation.ToString(); } }
    }

}
