/*
 * Edits the steps of one screen and the UI components placed in each step. The constructor
 * resolves the application's default language, loads every step model, lists the screen's steps by
 * order and selects the first one. Selecting a step sets its step model, rebuilds the component
 * list and selects the first component. Selecting a component rebuilds the list of places offered
 * by the step model and builds a fields view model that matches the component's type. Commands
 * change the model through the editor core first and then update the bound observable lists to
 * match.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenDetail_StepsComponentsVM : ContentBaseVM
    {
        /// <summary>
        /// Editor core that performs the model changes. Dialogs and several lookups go through the
        /// static AppCtrlLocator controller instead.
        /// </summary>
        PrirevelEditorCore _editorCore;
        Application _application;
        ApplicationRev _applicationRev;
        Screen _screen;
        /// <summary>
        /// Language code resolved once in the constructor from the application's default language
        /// id. Each label fields view model built in SetSelectedComponent receives it.
        /// </summary>
        LanguageCode _languageCode;
        LangTranslatedTextCode _langTranslatedTextCode;
        /// <summary>
        /// Each command field is created on the first read of its property and then reused, so
        /// every property returns the same instance.
        /// </summary>
        ICommand _createStepCmd;
        ICommand _deleteStepCmd;
        ICommand _moveUpStepCmd;
        ICommand _moveDownStepCmd;
        ICommand _createComponentCmd;
        ICommand _deleteComponentCmd;
        ICommand _moveUpComponentCmd;
        ICommand _moveDownComponentCmd;
        ICommand _testSelectedStepCmd;
        ICommand _editStepNameCmd;
        ICommand _editComponentNameCmd;
        ICommand _configStepPlaceListCmd;

        /// <summary>
        /// Backing field written by two paths. The public SelectedStepModelVM setter also saves the
        /// model change onto the step. SetSelectedStepModelVM only updates view state.
        /// </summary>
        StepModelVM _selectedStepModelVM;
        ComponentPlaceInStepModelVM _selectedComponentPlaceInStepModelVM;
        /// <summary>
        /// Reset to null on every component selection and rebuilt only for labels, combo boxes and
        /// radio buttons. Other component types leave it null.
        /// </summary>
        UIComponentFieldsBaseVM _uiComponentFieldsBaseVM;

        public ScreenDetail_StepsComponentsVM(PrirevelEditorCore editorCore, Application application, ApplicationRev applicationRev, Screen screen)
        {
            _editorCore = editorCore;
            _applicationRev = applicationRev;
            _application = application;
            _screen = screen;

            // Resolves the default language from the application's i18n settings, then the
            // translation set for that language.
            _languageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
            _langTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, _languageCode);

            // The lists must exist before Init runs, because Init fills them and the selection
            // setters it triggers clear and add to the component and place lists.
            ListStepInListVM = new ObservableCollectionExt<StepInListVM>();
            ListComponentInListVM = new ObservableCollectionExt<ComponentInListVM>();
            ListStepModelVM = new ObservableCollection<StepModelVM>();
            ListComponentPlaceInStepModelVM = new ObservableCollectionExt<ComponentPlaceInStepModelVM>();

            // Init selects the first step, which in turn selects that step's model and its first
            // component.
            Init();
        }

        #region Properties

        /// <summary>
        /// List of steps in screen
        /// </summary>
        public ObservableCollectionExt<StepInListVM> ListStepInListVM { get; private set; }

        StepInListVM _selectedStepInListVM = null;
        /// <summary>
        /// The setter raises the selection and name changes before SetSelectedStep rebuilds the
        /// dependent lists. With a null value the name reads as an empty string and the component
        /// list is cleared.
        /// </summary>
        public StepInListVM SelectedStepInListVM
        {
            get
            {
                return _selectedStepInListVM;
            }
            set
            {
                _selectedStepInListVM = value;
                RaisePropertyChanged(nameof(SelectedStepInListVM));
                RaisePropertyChanged(nameof(SelectedStepName));
                SetSelectedStep(_selectedStepInListVM);
            }
        }

        public bool IsStepFocused { get; set; }

        /// <summary>
        /// Returns an empty string when no step is selected. The setter writes straight to the
        /// selected list entry, so a step must be selected.
        /// </summary>
        public string SelectedStepName
        {
            get
            {
                if (_selectedStepInListVM == null) return "";
                return _selectedStepInListVM.Name;
            }
            set
            {
                _selectedStepInListVM.Name = value;
                RaisePropertyChanged(nameof(SelectedStepName));
            }
        }

        /// <summary>
        /// List of all StepModel
        /// </summary>
        public ObservableCollection<StepModelVM> ListStepModelVM { get; private set; }

        /// <summary>
        /// Choosing a model with the same Id as the current one returns early. Otherwise the setter
        /// saves the model onto the selected step through the editor core, rebuilds the place-name
        /// text and the place list for the selected component, and then raises the change. A step
        /// must be selected.
        /// </summary>
        public StepModelVM SelectedStepModelVM
        {
            get
            {
                return _selectedStepModelVM;
            }
            set
            {
                if (_selectedStepModelVM != null)
                {
                    if (_selectedStepModelVM.Id.Equals(value.Id)) return;
                }
                _selectedStepModelVM = value;
                UpdateSelectedStepModel(_selectedStepInListVM.Step, _selectedStepModelVM.StepModel);
                FillListStepModelPlaces(_selectedStepModelVM);
                FillListComponentPlaceInStepModelVM(SelectedComponentInListVM, _selectedStepModelVM);
                RaisePropertyChanged(nameof(SelectedStepModelVM));
            }
        }

        /// <summary>
        /// Comma-separated panel names of the selected step model's places, built by
        /// FillListStepModelPlaces. This auto property raises no change itself, so every writer
        /// calls RaisePropertyChanged.
        /// </summary>
        public string ListStepModelPlace { get; set; }

        /// <summary>
        /// List of components in selected step
        /// </summary>
        public ObservableCollectionExt<ComponentInListVM> ListComponentInListVM { get; private set; }

        ComponentInListVM _selectedComponentInListVM = null;
        /// <summary>
        /// SetSelectedComponent refreshes the type, name, export flag, place list and fields view
        /// model for the new value, including null.
        /// </summary>
        public ComponentInListVM SelectedComponentInListVM
        {
            get
            {
                return _selectedComponentInListVM;
            }
            set
            {
                _selectedComponentInListVM = value;
                RaisePropertyChanged(nameof(SelectedComponentInListVM));
                SetSelectedComponent(_selectedComponentInListVM);
            }
        }

        /// <summary>
        /// The setter ignores its value. The getter shows the component type's enum name, or an
        /// empty string when nothing is selected.
        /// </summary>
        public string SelectedComponentType
        {
            get
            {
                if (_selectedComponentInListVM == null) return "";
                return _selectedComponentInListVM.ComponentType.ToString();
            }
            set
            {
            }
        }

        /// <summary>
        /// Same pattern as SelectedStepName, applied to the selected component entry.
        /// </summary>
        public string SelectedComponentName
        {
            get
            {
                if (_selectedComponentInListVM == null) return "";
                return _selectedComponentInListVM.Name;
            }
            set
            {
                _selectedComponentInListVM.Name = value;
                RaisePropertyChanged(nameof(SelectedComponentName));
            }
        }

        /// <summary>
        /// Reads the export flag of the selected component, or false when none is selected. The
        /// setter passes the value to SetComponentExportItValue.
        /// </summary>
        public bool? ExportIt
        {
            get
            {
                if (_selectedComponentInListVM == null) return false;
                return _selectedComponentInListVM.UIComponent.ExportIt;
            }
            set
            {
                SetComponentExportItValue(value.Value);
            }
        }

        public ObservableCollectionExt<ComponentPlaceInStepModelVM> ListComponentPlaceInStepModelVM { get; private set; }

        /// <summary>
        /// A null value is ignored. Otherwise the place is stored and announced first, and then the
        /// editor core moves the selected component of the selected step to the new place. A step
        /// and a component must both be selected.
        /// </summary>
        public ComponentPlaceInStepModelVM SelectedComponentPlaceInStepModelVM
        {
            get
            {
                return _selectedComponentPlaceInStepModelVM;
            }
            set
            {
                if (value == null) return;
                SetSelectedComponentPlaceInStepModelVM(value, true);
                UpdateSelectedComponentPlaceInStep(SelectedStepInListVM.Step, SelectedComponentInListVM.UIComponentStepItemPlace, value.StepItemPlace);
            }
        }

        /// <summary>
        /// Raising the change lets the bound view swap the detail editor, including to nothing when
        /// the value is null.
        /// </summary>
        public UIComponentFieldsBaseVM UIComponentFieldsBaseVM
        {
            get
            {
                return _uiComponentFieldsBaseVM;
            }
            set
            {
                _uiComponentFieldsBaseVM = value;
                RaisePropertyChanged(nameof(UIComponentFieldsBaseVM));
            }
        }

        public ICommand CreateStepCmd
        {
            get
            {
                if (_createStepCmd == null)
                {
                    _createStepCmd = new RelayCommand(param => DoCreateStep(), param => CanDoCreateStep());
                }
                return _createStepCmd;
            }
        }

        public ICommand DeleteStepCmd
        {
            get
            {
                if (_deleteStepCmd == null)
                {
                    _deleteStepCmd = new RelayCommand(param => DoDeleteStep(), param => CanDoDeleteStep());
                }
                return _deleteStepCmd;
            }
        }

        public ICommand MoveUpStepCmd
        {
            get
            {
                if (_moveUpStepCmd == null)
                {
                    _moveUpStepCmd = new RelayCommand(param => DoMoveUpStep(), param => CanDoMoveUpStep());
                }
                return _moveUpStepCmd;
            }
        }

        public ICommand MoveDownStepCmd
        {
            get
            {
                if (_moveDownStepCmd == null)
                {
                    _moveDownStepCmd = new RelayCommand(param => DoMoveDownStep(), param => CanDoMoveDownStep());
                }
                return _moveDownStepCmd;
            }
        }

        public ICommand CreateComponentCmd
        {
            get
            {
                if (_createComponentCmd == null)
                {
                    _createComponentCmd = new RelayCommand(param => DoCreateComponent(), param => CanDoCreateComponent());
                }
                return _createComponentCmd;
            }
        }

        public ICommand DeleteComponentCmd
        {
            get
            {
                if (_deleteComponentCmd == null)
                {
                    _deleteComponentCmd = new RelayCommand(param => DoDeleteComponent(), param => CanDoDeleteComponent());
                }
                return _deleteComponentCmd;
            }
        }

        public ICommand MoveUpComponentCmd
        {
            get
            {
                if (_moveUpComponentCmd == null)
                {
                    _moveUpComponentCmd = new RelayCommand(param => DoMoveUpComponent(), param => CanDoMoveUpComponent());
                }
                return _moveUpComponentCmd;
            }
        }

        public ICommand MoveDownComponentCmd
        {
            get
            {
                if (_moveDownComponentCmd == null)
                {
                    _moveDownComponentCmd = new RelayCommand(param => DoMoveDownComponent(), param => CanDoMoveDownComponent());
                }
                return _moveDownComponentCmd;
            }
        }

        public ICommand TestSelectedStepCmd
        {
            get
            {
                if (_testSelectedStepCmd == null)
                {
                    _testSelectedStepCmd = new RelayCommand(param => DoTestSelectedStep(), param => CanDoTestSelectedStep());
                }
                return _testSelectedStepCmd;
            }
        }

        public ICommand EditStepNameCmd
        {
            get
            {
                if (_editStepNameCmd == null)
                {
                    _editStepNameCmd = new RelayCommand(param => DoEditStepName(), param => CanDoEditStepName());
                }
                return _editStepNameCmd;
            }
        }

        public ICommand EditComponentNameCmd
        {
            get
            {
                if (_editComponentNameCmd == null)
                {
                    _editComponentNameCmd = new RelayCommand(param => DoEditComponentName(), param => CanDoEditComponentName());
                }
                return _editComponentNameCmd;
            }
        }

        public ICommand ConfigStepPlaceListCmd
        {
            get
            {
                if (_configStepPlaceListCmd == null)
                {
                    _configStepPlaceListCmd = new RelayCommand(param => DoConfigStepPlaceList(), param => CanDoConfigStepPlaceList());
                }
                return _configStepPlaceListCmd;
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Creating a step needs no selection, so this command is always enabled.
        /// </summary>
        private bool CanDoCreateStep()
        {
            return true;
        }

        /// <summary>
        /// Asks for a name, lets the editor core create the step and its link to the screen, and
        /// shows the error's text on failure. On success the default step model is applied before
        /// the entry is added and selected, because selecting it looks up the model by the step's
        /// StepModelId.
        /// </summary>
        private void DoCreateStep()
        {
            string stext;
            string caption = _editorCore.MainResxProvider.GetText(DataModelDef.SystemTextCode.Dlg_Question_TITLE.ToString());
            string message = _editorCore.MainResxProvider.GetText(DataModelDef.SystemTextCode.Dlg_EnterName_WhoAmI_MSG.ToString());
            // A cancelled dialog ends the command without any model change.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(caption, message, "Step name", out stext) != CommonDlgResult.ButtonValid)
                return;

            ErrorEditor ee = null;
            Step step = null;
            StepInScreen stepInScreen = null;
            bool result = _editorCore.CreateStepByName(_application, _screen, stext, out step, out stepInScreen, out ee);
            if(!result)
            {
                caption = _editorCore.MainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxErrorTitle.ToString());
                // The error's Code serves as a resource key for the main text provider.
                message = _editorCore.MainResxProvider.GetText(ee.Code);
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError(caption, message);
                return;
            }

            // set first StepModel
            var stepModel = _editorCore.GetDefaultStepModel();
            _editorCore.ChangeStepModel(step, stepModel, out ee);

            // add it to list
            var vm = AddStepToListVM(stepInScreen, step);
            // Setting the selection runs SetSelectedStep, which loads the new step's model and its
            // components.
            SelectedStepInListVM = vm;
        }

        private bool CanDoDeleteStep()
        {
            if (_selectedStepInListVM == null) return false;
            return true;
        }

        /// <summary>
        /// After a yes answer the editor core removes the step's link from the screen, and then the
        /// entry leaves the bound list. RaiseCollectionChanges follows each list edit in this class
        /// so that bindings refresh.
        /// </summary>
        private void DoDeleteStep()
        {
            string caption = "Remove the step";
            string message = "Do you confirm the deletion of the selected step?";
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(MoellonToolkit.CommonDlgs.Defs.WHSize.Size200x150, caption, message) != CommonDlgResult.ButtonYes)
                return;

            _editorCore.RemoveStepFromScreen(_screen, _selectedStepInListVM.StepInScreen);
            ListStepInListVM.Remove(_selectedStepInListVM);
            ListStepInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// These checks treat Position as the entry's index in ListStepInListVM, so an entry at
        /// position 0 cannot move up.
        /// </summary>
        private bool CanDoMoveUpStep()
        {
            if (_selectedStepInListVM == null) return false;
            if (_selectedStepInListVM.Position == 0) return false;
            return true;
        }

        /// <summary>
        /// The editor core reorders the screen's steps first. The bound list then moves the entry
        /// from index Position + 1 to Position, using Position as read after the editor call.
        /// </summary>
        private void DoMoveUpStep()
        {
            _editorCore.MoveUpStepInScreen(_screen, _selectedStepInListVM.StepInScreen, _selectedStepInListVM.Step);
            ListStepInListVM.Move(_selectedStepInListVM.Position + 1, _selectedStepInListVM.Position);
            ListStepInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// With three steps, Count - 1 is 2, so the entry at position 2 cannot move down.
        /// </summary>
        private bool CanDoMoveDownStep()
        {
            if (_selectedStepInListVM == null) return false;
            if (_selectedStepInListVM.Position == ListStepInListVM.Count - 1) return false;
            return true;
        }

        /// <summary>
        /// Mirrors DoMoveUpStep: the model moves first, then the list moves the entry from Position
        /// - 1 to Position.
        /// </summary>
        private void DoMoveDownStep()
        {
            _editorCore.MoveDownStepInScreen(_screen, _selectedStepInListVM.StepInScreen, _selectedStepInListVM.Step);
            ListStepInListVM.Move(_selectedStepInListVM.Position - 1, _selectedStepInListVM.Position);
            ListStepInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// A new component needs both a selected step and that step's model, because it is placed
        /// in the model's first place.
        /// </summary>
        private bool CanDoCreateComponent()
        {
            if (_selectedStepInListVM == null) return false;
            if (_selectedStepModelVM == null) return false;
            return true;
        }

        /// <summary>
        /// Asks for a name and then for a type from four fixed choices, each carrying its
        /// ComponentType in Object. It creates the component in the step model's place at index 0,
        /// so the model must have at least one place. Failure shows the error's text.
        /// </summary>
        private void DoCreateComponent()
        {
            string stext;
            string caption = "Create a component";
            string message = "Set the name:";
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(caption, message, "", out stext) != CommonDlgResult.ButtonValid)
                return;

            var listItems = new List<DlgComboChoiceItem>();
            listItems.Add(new DlgComboChoiceItem("Label", ComponentType.Label));
            listItems.Add(new DlgComboChoiceItem("TextBox", ComponentType.TextBox));
            listItems.Add(new DlgComboChoiceItem("RadioButton", ComponentType.RadioButton));
            listItems.Add(new DlgComboChoiceItem("Combobox", ComponentType.Combobox));
            DlgComboChoiceItem item;
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the type", listItems, null, out item) != CommonDlgResult.ButtonValid)
                return;

            ErrorEditor ee = null;
            UIComponentStepItemPlace componentPlace = null;
            var place = SelectedStepModelVM.StepModel.ListStepItemPlace[0]; //default place
            var result = _editorCore.CreateComponentByName(SelectedStepInListVM.Step, stext, (ComponentType)item.Object, place, out componentPlace, out ee);
            if(!result)
            {
                caption = _editorCore.MainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxErrorTitle.ToString());
                message = _editorCore.MainResxProvider.GetText(ee.Code);
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError(caption, message);
                return;
            }

            // add to list
            AddComponentToListVM(SelectedStepInListVM.Step, (ComponentType)item.Object, componentPlace);
        }

        private bool CanDoDeleteComponent()
        {
            if (_selectedComponentInListVM == null) return false;
            return true;
        }

        /// <summary>
        /// Follows the same confirm-then-remove order as DoDeleteStep: the editor core removes the
        /// component from the selected step, then the bound list drops the entry.
        /// </summary>
        private void DoDeleteComponent()
        {
            string caption = "Remove the component";
            string message = "Do you confirm the deletion of the selected component?";
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(MoellonToolkit.CommonDlgs.Defs.WHSize.Size200x150, caption, message) != CommonDlgResult.ButtonYes)
                return;

            // remove from editor
            _editorCore.RemoveComponentFromStep(_selectedStepInListVM.Step, _selectedComponentInListVM.UIComponent);

            //remove from ui
            ListComponentInListVM.Remove(_selectedComponentInListVM);
            ListComponentInListVM.RaiseCollectionChanges();
        }


        /// <summary>
        /// Same end-of-list rule as the step commands, applied to component positions.
        /// </summary>
        private bool CanDoMoveUpComponent()
        {
            if (_selectedComponentInListVM == null) return false;
            if (_selectedComponentInListVM.Position == 0) return false;
            return true;
        }

        /// <summary>
        /// The editor core moves the component's place within the step first. The bound list then
        /// moves the entry from Position + 1 to Position, read after that call.
        /// </summary>
        private void DoMoveUpComponent()
        {
            //move in editor
            _editorCore.MoveUpComponentInStep(_selectedStepInListVM.Step, _selectedComponentInListVM.UIComponentStepItemPlace);

            //move in ui
            ListComponentInListVM.Move(_selectedComponentInListVM.Position + 1, _selectedComponentInListVM.Position);
            ListComponentInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// With four components, Count - 1 is 3, so the entry at position 3 cannot move down.
        /// </summary>
        private bool CanDoMoveDownComponent()
        {
            if (_selectedComponentInListVM == null) return false;
            if (_selectedComponentInListVM.Position == ListComponentInListVM.Count - 1) return false;
            return true;
        }

        /// <summary>
        /// Mirrors DoMoveUpComponent, moving the entry from Position - 1 to Position.
        /// </summary>
        private void DoMoveDownComponent()
        {
            //move in editor
            _editorCore.MoveDownComponentInStep(_selectedStepInListVM.Step, _selectedComponentInListVM.UIComponentStepItemPlace);

            //move in ui
            ListComponentInListVM.Move(_selectedComponentInListVM.Position - 1, _selectedComponentInListVM.Position);
            ListComponentInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// Testing needs a selected step whose step model was resolved.
        /// </summary>
        private bool CanDoTestSelectedStep()
        {
            if (_selectedStepInListVM == null) return false;
            if (_selectedStepModelVM == null) return false;
            return true;
        }

        /// <summary>
        /// Opens the test-run dialog for the selected step, together with its application, revision
        /// and screen.
        /// </summary>
        private void DoTestSelectedStep()
        {
            AppCtrlLocator.AppCtrl.AppDlg.ShowDlgTestRunStep(_application, _applicationRev, _screen, _selectedStepInListVM.Step);
        }

        private bool CanDoEditStepName()
        {
            if (_selectedStepInListVM == null) return false;
            return true;
        }

        /// <summary>
        /// Rejects blank names and names that the repository already finds among this screen's
        /// steps. It then writes the name to the step, saves it through the edit manager and
        /// refreshes the bound name and list.
        /// </summary>
        private void DoEditStepName()
        {
            string newname;
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Question", "step name:", _selectedStepInListVM.Step.Name, out newname) != CommonDlgResult.ButtonValid)
                return;
            if(string.IsNullOrWhiteSpace(newname))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the step name is wrong!");
                return;
            }
            var st = AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.EditMgr.FindStepByName(_screen, newname);
            if(st != null)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the step name is already used by another step!");
                return;
            }

            _selectedStepInListVM.Step.Name = newname;
            _editorCore.PrirevelReposit.EditMgr.UpdateStep(_selectedStepInListVM.Step);
            // SelectedStepName also writes the list entry's Name and raises the change for the
            // bound text.
            SelectedStepName = newname;
            ListStepInListVM.RaiseCollectionChanges();
        }

        private bool CanDoEditComponentName()
        {
            if (_selectedComponentInListVM == null) return false;
            return true;
        }

        /// <summary>
        /// Same checks as DoEditStepName, except that uniqueness is looked up only within the
        /// selected step's components.
        /// </summary>
        private void DoEditComponentName()
        {
            string newname;
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Question", "step name:", _selectedComponentInListVM.Name, out newname) != CommonDlgResult.ButtonValid)
                return;
            if (string.IsNullOrWhiteSpace(newname))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the component name is wrong!");
                return;
            }
            var st = AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.EditMgr.FindComponentInStepByName(_selectedStepInListVM.Step, newname);
            if (st != null)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the component name is already used by another component!");
                return;
            }

            _selectedComponentInListVM.UIComponent.Name = newname;
            _editorCore.PrirevelReposit.EditMgr.UpdateComponent(_selectedStepInListVM.Step, _selectedComponentInListVM.UIComponent);
            // Updates the list entry's name and raises the change for the bound text.
            SelectedComponentName = newname;
            ListComponentInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// Enabled by a component selection. The dialog receives the current step model and the
        /// selected step.
        /// </summary>
        private bool CanDoConfigStepPlaceList()
        {
            if (_selectedComponentInListVM == null) return false;
            return true;
        }

        private void DoConfigStepPlaceList()
        {
            if (AppCtrlLocator.AppCtrl.AppDlg.ShowDlgConfigStepPlaceList(_selectedStepModelVM.StepModel, _selectedStepInListVM.Step) != CommonDlgResult.ButtonValid)
                return;
        }

        #endregion Commands

        #region Misc functions

        /// <summary>
        /// Step models are loaded first, so that selecting the first step in FillListStepVM can
        /// find its model in ListStepModelVM.
        /// </summary>
        private void Init()
        {
            FillListStepModelVM();
            FillListStepVM(true);
        }

        /// <summary>
        /// Wraps each step model from the models manager. Init is its only caller.
        /// </summary>
        private void FillListStepModelVM()
        {
            var list = AppCtrlLocator.AppCtrl.PrirevelReposit.ModelsMgr.GetListStepModel();
            foreach (var item in list)
            {
                var vm = new StepModelVM(item);
                ListStepModelVM.Add(vm);
            }
        }

        /// <summary>
        /// Rebuilds the step list in ascending Order and resolves each step by id. With
        /// selectDefault set, only the first entry is selected, because later entries find the
        /// selection already set. That selection happens inside the loop, so the first step's
        /// components load while the list holds only that entry.
        /// </summary>
        private void FillListStepVM(bool selectDefault)
        {
            ListStepInListVM.Clear();

            foreach (var stepInScreen in _screen.ListStepInScreen.OrderBy(ss => ss.Order))
            {
                var step = _editorCore.PrirevelReposit.BinMgr.FindStepById(stepInScreen.StepId);
                var vm = new StepInListVM(stepInScreen, step);
                ListStepInListVM.Add(vm);

                //Select the first step in list
                if (selectDefault)
                {
                    if (SelectedStepInListVM == null)
                    {
                        SelectedStepInListVM = vm;
                    }
                }
            }
            RaisePropertyChanged(nameof(ListStepInListVM));
        }

        /// <summary>
        /// Clears the component list and selection first, so a null step leaves an empty component
        /// panel. It then matches the step's StepModelId against the loaded models (null when none
        /// matches), sets that model without saving it, and lists the step's components by
        /// Position, selecting the first.
        /// </summary>
        private void SetSelectedStep(StepInListVM stepInListVM)
        {
            ListComponentInListVM.Clear();
            // Setting null here runs SetSelectedComponent with null, which clears the place list
            // and the fields view model.
            SelectedComponentInListVM = null;

            if (stepInListVM == null) return;

            var vm = ListStepModelVM.Where(vm0 => vm0.StepModel.Id.Equals(stepInListVM.Step.StepModelId)).FirstOrDefault();
            // Uses the private setter rather than the public SelectedStepModelVM setter, which
            // would write the model back to the step.
            SetSelectedStepModelVM(vm, true);

            //build the components list
            foreach (var comp in stepInListVM.Step.ListUIComponentStepItemPlace.OrderBy(ss => ss.UIComponent.Position))
            {
                var vm0 = new ComponentInListVM(stepInListVM.Step, DataModelHelper.GetComponentType(comp.UIComponent), comp);
                ListComponentInListVM.Add(vm0);

                //select the first component of the list
                if (SelectedComponentInListVM == null)
                {
                    SelectedComponentInListVM = vm0;
                }
            }
        }

        /// <summary>
        /// Add a step to the observable list
        /// </summary>
        /// <param name="stepInScreen"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        private StepInListVM AddStepToListVM(StepInScreen stepInScreen, Step step)
        {
            var vm = new StepInListVM(stepInScreen, step);
            ListStepInListVM.Add(vm);
            return vm;
        }

        /// <summary>
        /// Add a component to the observable list
        /// </summary>
        /// <param name="step"></param>
        /// <param name="componentType"></param>
        /// <param name="componentPlace"></param>
        /// <returns></returns>
        private ComponentInListVM AddComponentToListVM(Step step, ComponentType componentType, UIComponentStepItemPlace componentPlace)
        {
            var vm = new ComponentInListVM(step, componentType, componentPlace);
            ListComponentInListVM.Add(vm);
            return vm;
        }

        /// <summary>
        /// Raises the three dependent properties, rebuilds the place list for the current step
        /// model and resets the fields view model before the null check, so a cleared selection
        /// empties all of them. The fields view model is then chosen by the component's runtime
        /// type.
        /// </summary>
        private void SetSelectedComponent(ComponentInListVM componentInListVM)
        {
            RaisePropertyChanged(nameof(SelectedComponentType));
            RaisePropertyChanged(nameof(SelectedComponentName));
            RaisePropertyChanged(nameof(ExportIt));
            FillListComponentPlaceInStepModelVM(componentInListVM, SelectedStepModelVM);
            UIComponentFieldsBaseVM = null;
            if (componentInListVM == null) return;

            // Looks the translation set up again on each selection, for use by the label editor.
            var langTranslation = _editorCore.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(_application, _languageCode);

            //UILabel
            var compLabel = componentInListVM.UIComponent as UILabel;
            if(compLabel != null)
            {
                TextCode textCode= null;
                // The text code is fetched only when the label has a non-empty id. The
                // translated-text lookup below runs with the id as it is.
                if (!string.IsNullOrEmpty(compLabel.TextCodeId))
                    textCode = _editorCore.PrirevelReposit.BinMgr.FindTextCodeById(_application, compLabel.TextCodeId);
                var translatedText = _editorCore.PrirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application, compLabel.TextCodeId, _languageCode);
                UIComponentFieldsBaseVM = new UILabelFieldsVM(_editorCore, _application, SelectedStepInListVM.Step, compLabel, langTranslation, _languageCode, textCode, translatedText);
            }

            //UIComboBox
            var compComboBox = componentInListVM.UIComponent as UIComboBox;
            if (compComboBox != null)
                UIComponentFieldsBaseVM = new UIComboBoxFieldsVM(_application, SelectedStepInListVM.Step, compComboBox);

            //UIRadioButton
            var compRadioButton = componentInListVM.UIComponent as UIRadioButton;
            if (compRadioButton != null)
                UIComponentFieldsBaseVM = new UIRadioButtonFieldsVM(SelectedStepInListVM.Step, compRadioButton);
        }


        /// <summary>
        /// Stores the model and refreshes the place-name text without calling the editor core, so
        /// only view state changes.
        /// </summary>
        private void SetSelectedStepModelVM(StepModelVM value, bool doRaisePropertyChanged)
        {
            _selectedStepModelVM = value;
            FillListStepModelPlaces(_selectedStepModelVM);
            if (doRaisePropertyChanged) RaisePropertyChanged(nameof(SelectedStepModelVM));
        }

        /// <summary>
        /// Stores the place selection without calling the editor core. The public setter is what
        /// saves the change.
        /// </summary>
        private void SetSelectedComponentPlaceInStepModelVM(ComponentPlaceInStepModelVM placeVM, bool doRaisePropertyChanged)
        {
            _selectedComponentPlaceInStepModelVM = placeVM;
            if (doRaisePropertyChanged) RaisePropertyChanged(nameof(SelectedComponentPlaceInStepModelVM));
        }

        /// <summary>
        /// Does nothing when no component is selected. Otherwise it passes the flag to the editor
        /// core's ChangeComponentPlace overload that takes a component and a bool, then refreshes
        /// the component list.
        /// </summary>
        private void SetComponentExportItValue(bool value)
        {
            if (_selectedComponentInListVM == null) return;
            _editorCore.ChangeComponentPlace(_selectedStepInListVM.Step, _selectedComponentInListVM.UIComponent, value);
            ListComponentInListVM.RaiseCollectionChanges();
        }

        /// <summary>
        /// Saves the step model chosen in the selector onto the step through the editor core.
        /// </summary>
        private void UpdateSelectedStepModel(Step step, StepModel stepModel)
        {
            ErrorEditor ee;
            _editorCore.ChangeStepModel(step, stepModel, out ee);
        }

        private void UpdateSelectedComponentPlaceInStep(Step stepParent, UIComponentStepItemPlace componentPlace, StepItemPlace newStepItemPlace)
        {
            // Moves the component's place link in the parent step to the new step item place.
            _editorCore.ChangeComponentPlace(stepParent, componentPlace, newStepItemPlace);
        }

        /// <summary>
        /// Joins the panel names with ", " and removes the final separator. Places A and B give "A,
        /// B, " and then "A, B". No model, or a model with no places, leaves an empty string.
        /// </summary>
        private void FillListStepModelPlaces(StepModelVM stepModelVM)
        {
            ListStepModelPlace = "";
            if (stepModelVM == null)
            {
                RaisePropertyChanged(nameof(ListStepModelPlace));
                return;
            }
            foreach (var item in stepModelVM.StepModel.ListStepItemPlace)
                ListStepModelPlace = ListStepModelPlace + item.PanelName + ", ";
            if (ListStepModelPlace.Length > 2) ListStepModelPlace = ListStepModelPlace.Substring(0, ListStepModelPlace.Length - 2);
            RaisePropertyChanged(nameof(ListStepModelPlace));
        }

        /// <summary>
        /// Lists the step model's places for the selected component and selects the place whose
        /// PanelName equals that of the component's current place, raising the change. With no
        /// component or no model the list stays empty.
        /// </summary>
        private void FillListComponentPlaceInStepModelVM(ComponentInListVM selectedComponentInListVM, StepModelVM stepModelVM)
        {
            ListComponentPlaceInStepModelVM.Clear();
            if (selectedComponentInListVM == null) return;
            if (stepModelVM == null) return;

            foreach (var place in stepModelVM.StepModel.ListStepItemPlace)
            {
                var placeVM = new ComponentPlaceInStepModelVM(place);
                ListComponentPlaceInStepModelVM.Add(placeVM);
                if (selectedComponentInListVM.StepItemPlace == null) return;
                // Places are matched by PanelName, not by object identity.
                if (placeVM.StepItemPlace.PanelName == selectedComponentInListVM.StepItemPlace.PanelName)
                    SetSelectedComponentPlaceInStepModelVM(placeVM, true);
            }
        }

        #endregion
    }
}
