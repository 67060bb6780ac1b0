/*
 * Serves as the editor's entry point. It owns one repository and the helper, search, consistency,
 * i18n and media resource objects built on it, and exposes operations that create, remove, reorder
 * and edit applications, data tables, data strings, screens, steps and UI components. Most
 * operations change the in-memory model, persist it through the repository's EditMgr or BinMgr,
 * and report success as a bool, with an ErrorEditor carrying a system text code when input is
 * rejected. The creation methods that check for a project need SetProject to be called first.
 * Screens and steps keep zero-based Order values that removals close up and moves swap with a
 * neighbour, and components swap Position the same way. Private matching predicates decide which
 * UI components a SearchMgr search reports.
 */
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Reposit.Contract;
using System;
using System.Collections.Generic;
using System.Linq;
using static Melrivo.DataModel.DataModelDef.StepModelType;
using static Melrivo.DataModel.DataModelDef.ScreenModelType;
using static Melrivo.DataModel.DataModelDef.ScreenChainModelType;

namespace Melrivo.Editor.Core
{
  public class PrirevelEditorCore
  {
    /// <summary>
    /// Repository shared by every manager built in the constructor; all saves and lookups in this
    /// class go through it.
    /// </summary>
    private IPrirevelReposit _prirevelReposit;
    private EditorBuilderHelper _builderHelper;
    private SearchMgr _searchMgr;
    private RunConsistencyMgr _runConsistencyMgr;
    private I18nCore _I18nCore;
    private MediaResxProvider _mainResxProvider;
    //  Fields for global access 
    private Project _currProject;
    /// <summary>
    /// Set to CreateApplication by CreateEditApplicationByName and to ModifyApplication by
    /// EditApplicationRev.
    /// </summary>
    private EditorActionType _editorActionType = EditorActionType.NotSet;
    /// <summary>
    /// Application and revision chosen for editing by EditApplicationRev; they stay null until that
    /// call.
    /// </summary>
    private EditApplication _currEditApplication = null;
    private EditApplicationRev _currEditApplicationRev = null;
    public PrirevelEditorCore(IPrirevelReposit prirevelReposit)
    {
      _prirevelReposit = prirevelReposit;
      _builderHelper = new EditorBuilderHelper(prirevelReposit);
      _searchMgr = new SearchMgr(prirevelReposit);
      _runConsistencyMgr = new RunConsistencyMgr(prirevelReposit);
      // The builder helper must already exist here because I18nCore receives it.
      _I18nCore = new I18nCore(prirevelReposit, _builderHelper);
      // The language code for DataModelDef.DefAppLanguageCode is looked up first and applied to
      // the provider right after it is created, so the main resource provider starts in the
      // default app language.
      var langCode = _prirevelReposit.SettingsMgr.FindLanguageCodeByCode(DataModelDef.DefAppLanguageCode);
      _mainResxProvider = new MediaResxProvider(prirevelReposit);
      _mainResxProvider.SetCurrentLanguageCode(langCode);
    }

    public IPrirevelReposit PrirevelReposit { get => _prirevelReposit; }
    public EditorBuilderHelper Helper { get => _builderHelper; }
    public SearchMgr SearchMgr { get => _searchMgr; }
    public RunConsistencyMgr RunConsistencyMgr { get => _runConsistencyMgr; }
    public I18nCore I18nCore { get => _I18nCore; }
    public MediaResxProvider MainResxProvider { get => _mainResxProvider; }

    /// <summary>
    /// Read-only; the only way to change it is SetProject.
    /// </summary>
    public Project CurrProject { get => _currProject; }

    /// <summary>
    /// Searches the application's UI components with a TextCodeUse parameter; IsUIComponentMatching
    /// then accepts only labels whose TextCodeId equals the text code's Id.
    /// </summary>
    public SearchResultInUIComponents SearchInUIComponentTextCode(Application application, TextCode textCode)
    {
      var sp = new SearchParam(SearchType.TextCodeUse, textCode);
      return SearchMgr.SearchInUIComponents.SearchMatching(application, "ComponentsUsingTextCode", sp, IsUIComponentMatching);
    }
    /// <summary>
    /// Runs the same search with a DataUse parameter; only combo boxes bound to the given DataTable
    /// match, so any other kind of data finds nothing.
    /// </summary>
    public SearchResultInUIComponents SearchInUIComponentData(Application application, DataBase data)
    {
      var sp = new SearchParam(SearchType.DataUse, data);
      return SearchMgr.SearchInUIComponents.SearchMatching(application, "ComponentsUsingData", sp, IsUIComponentMatching);
    }

    /// <summary>
    /// Looks the built-in model up by the enum member's name, so BuiltIn_Default.ToString() gives
    /// the key "BuiltIn_Default"; the two methods below follow the same pattern.
    /// </summary>
    public StepModel GetDefaultStepModel()
    {
      return _prirevelReposit.ModelsMgr.FindStepModelByName(DataModelDef.StepModelType.BuiltIn_Default.ToString());
    }
    public ScreenModel GetDefaultScreenModel()
    {
      return _prirevelReposit.ModelsMgr.FindScreenModelByName(DataModelDef.ScreenModelType.BuiltIn_Standard.ToString());
    }
    public ScreenChainModel GetDefaultScreenChainModel()
    {
      return _prirevelReposit.ModelsMgr.FindScreenChainModelByName(DataModelDef.ScreenChainModelType.BuiltIn_PrevNextAbort.ToString());
    }


    //////////////////////////////////////////////
    //  Project & Application.
    //////////////////////////////////////////////

    /// <summary>
    /// Set current project 
    /// </summary>
    public void SetProject(Project prj)
    {
      // CreateEditApplicationByName, CreateScreenByName, CreateStepByName and
      // CreateComponentByName fail with ErrProjectMissing while this is null;
      // RemoveEditApplication passes it to EditMgr as it is.
      _currProject = prj;
    }

    /// <summary>
    /// Create EditApplication and EditApplicationRev
    /// </summary>
    public bool CreateEditApplicationByName(string appName, out EditApplication editApp, out EditApplicationRev editAppRev, out ErrorEditor error)
    {
      // Checks run in this order: project set, name not blank, name unused in the current project,
      // then creation. The first failure sets error and returns false with both outputs null.
      editApp = null;
      editAppRev = null;
      error = null;

      if (_currProject == null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrProjectMissing.ToString());
        return false;
      }

      if (string.IsNullOrWhiteSpace(appName))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrApplicationNameIsNullOrWhiteSpace.ToString());
        return false;
      }
      var appNameFound = _prirevelReposit.EditMgr.FindEditApplicationByName(_currProject, appName);
      if (appNameFound != null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrApplicationNameIsAlreadyUsed.ToString());
        return false;
      }

      if (!_builderHelper.CreateEditApplication(_currProject, appName, out editApp, out editAppRev))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrApplicationNameIsNullOrWhiteSpace.ToString());
        return false;
      }

      // Recorded only after the builder has saved the application, revision and project.
      _editorActionType = EditorActionType.CreateApplication;
      return true;
    }
    public void EditApplicationRev(EditApplication editApplication, EditApplicationRev editApplicationRev)
    {
      // Only stores the selection and switches the action type; nothing is saved.
      _currEditApplication = editApplication;
      _currEditApplicationRev = editApplicationRev;
      _editorActionType = EditorActionType.ModifyApplication;
    }
    public void DeleteApplicationRev(EditApplication editApplication, ApplicationRev applicationRev)
    {

    }

    public bool RemoveEditApplication(EditApplication editApplication)
    {
      // Delegates to EditMgr with the current project and returns its result unchanged.
      return _prirevelReposit.EditMgr.RemoveEditApplication(_currProject, editApplication);
    }

    ////////////////////////////////////////////////////////////////
    //  Composite items
    ////////////////////////////////////////////////////////////////
    //--------------------------------------------------------------
    //  DataTable
    //--------------------------------------------------------------

    /// <summary>
    /// Create a new DataTable without column and rows.
    /// </summary>
    public DataTable CreateDataTable(Application application, string dataName)
    {
      // The table starts with no columns or rows. It is persisted as a data object structure, and
      // then the application is saved through EditMgr.
      var dt = new DataTable();
      dt.Name = dataName;
      dt.ApplicationId = application.Id;
      _prirevelReposit.EditMgr.SaveDataObjectStruct(dt);
      _prirevelReposit.EditMgr.UpdateApplication(application);
      return dt;
    }
    /// <summary>
    /// Create a new DataTable Row and all its cells, based on the actual DataTable columns.
    /// </summary>
    public DataTableRow CreateDataTableRow(Application application, DataTable dataTable)
    {
      return _builderHelper.CreateDataTableRowWithCells(dataTable);
    }
    /// <summary>
    /// Create a new DataTable column
    /// </summary>
    public DataTableColumnBase CreateDataTableColumn(Application application, DataTable dataTable, string newColName)
    {
      // Columns created here are always of the string kind, through CreateDataTableColumnString.
      return _builderHelper.CreateDataTableColumnString(application, dataTable, newColName);
    }
    public bool DeleteDataTableColumn(Application application, DataTable dataTable, DataTableColumnBase column)
    {
      // If the table does not hold the column, nothing is saved and false is returned.
      var result = dataTable.RemoveCol(column);
      if (result == false) return false;
      // The structure is saved before the rows are touched, so the column is already gone from the
      // table when its cells are removed.
      _prirevelReposit.BinMgr.UpdateDataObjectStruct(dataTable);

      //  All cells in this column must be removed

      if (dataTable.ListColumn.Count() == 0)
      {
        //  No more DtColumn so remove all lines
        _builderHelper.DeleteDataTableAllRows(dataTable);
        // Removing the last column deletes every row through the helper instead of editing each
        // row's cells, so the per-row loop below never runs in that case.
        return true;
      }

      //----------------------------------
      //  DataTable has no all the data
      //----------------------------------

      foreach (var rowId in dataTable.ListRowId)
      {
        // Each row is loaded by id from BinMgr, its cell for the removed column is taken out, and
        // the row is saved. For example, a table with three rows gets three loads, three removals
        // and three saves.
        var row = _prirevelReposit.BinMgr.FindDataTableRowById(application, dataTable.Id,
          rowId);
        var cell = row.ListDataCell.Where(ce => ce.ColumnId.Equals(column.Id)).FirstOrDefault();
        row.RemoveCell(cell);
        _prirevelReposit.BinMgr.UpdateDataTableRow(row);
      }
      return true;
    }
    /// <summary>
    /// Delete a DataTable row
    /// </summary>
    public bool DeleteDataTableRow(DataTable dt, DataTableRow row)
    {
      // Removes the row id from the table, deletes the row record, then saves the table structure;
      // true is returned in every case.
      dt.RemoveRow(row.Id);
      _prirevelReposit.BinMgr.RemoveDataTableRow(row.Id);
      _prirevelReposit.BinMgr.UpdateDataObjectStruct(dt);
      return true;
    }
    //--------------------------------------------------------------
    //  DataString
    //--------------------------------------------------------------
    /// <summary>
    /// Create a new DataString
    /// </summary>
    public DataString CreateDataString(Application application, string dataName)
    {
      // Works like CreateDataTable, but the object is saved as a data value rather than as a data
      // object structure.
      var ds = new DataString();
      ds.Name = dataName;
      ds.ApplicationId = application.Id;
      _prirevelReposit.EditMgr.SaveDataValue(ds);
      _prirevelReposit.EditMgr.UpdateApplication(application);
      return ds;
    }
    //--------------------------------------------------------------
    //  Screen
    //--------------------------------------------------------------
    /// <summary>
    /// Create Screen by name with a screen model. 
    /// </summary>
    public bool CreateScreenByName(Application application, ApplicationRev applicationRev, ScreenModel screenModel, string screenName,
      out Screen screen,
      out ScreenInAppRev screenInAppRev,
      out ErrorEditor error)
    {
      screen = null;
      screenInAppRev = null;
      error = null;

      // Checks run in this order: project set, name not blank, name unused within the whole
      // application (not just this revision). The first failing check sets error and returns
      // false.
      if (_currProject == null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrProjectMissing.ToString());
        return false;
      }

      if (string.IsNullOrWhiteSpace(screenName))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrScreenNameIsNullOrWhiteSpace.ToString());
        return false;
      }

      var screenFound = _prirevelReposit.BinMgr.FindScreenByName(application, screenName);
      if (screenFound != null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrScreenNameIsAlreadyUsed.ToString());
        return false;
      }

      //  Screen order in app rev
      var order = applicationRev.ListScreenInAppRev.Count;

      // Order is the revision's screen count before the new one is added. With orders 0 to 2
      // present, the new screen gets 3 and lands last. The helper's result is returned as it is.
      return _builderHelper.CreateScreen(application, applicationRev, screenModel, screenName, order, out screen, out screenInAppRev);
    }

    public bool RemoveScreenFromApplicationRev(Application application, ApplicationRev applicationRev, ScreenInAppRev screenInAppRev)
    {
      // A screen the revision does not hold stops here with false; nothing is removed or saved.
      var result = applicationRev.RemoveScreenInAppRev(screenInAppRev);
      if (!result) return false;

      //  remove this screen from the application screen too

      _prirevelReposit.EditMgr.RemoveScreen(screenInAppRev.ScreenId);

      //  Order remaining screen in App Rev
      foreach (var s in applicationRev.ListScreenInAppRev)
      {
        //  For all screen above, we decrement order
        if (s.Order < screenInAppRev.Order) continue;
        // Remaining screens at or after the removed order shift down by one. For example, orders
        // 0,1,2,3 with 1 removed leave 0,2,3, which become 0,1,2.
        s.Order--;
      }

      // The revision is saved once, after all orders are renumbered.
      _prirevelReposit.EditMgr.UpdateApplicationRev(applicationRev);
      return true;
    }
    public bool MoveUpScreenInApplicationRev(ApplicationRev applicationRev, ScreenInAppRev screenInAppRev, Screen screen)
    {
      // The first screen cannot move up. Otherwise it swaps with its neighbour: a screen at order
      // 2 ends at 1 while the screen that was at 1 goes to 2.
      if (screenInAppRev.Order == 0) return false;
      // The neighbour is looked up before the order changes; after the decrement, the moving
      // screen itself would hold that order.
      var screenInAppRev1 = applicationRev.ListScreenInAppRev.Where(s => s.Order == screenInAppRev.Order - 1).FirstOrDefault();
      screenInAppRev.Order--;
      // If no screen holds the neighbouring order, the moving screen still shifts by one.
      if (screenInAppRev1 != null) screenInAppRev1.Order++;
      _prirevelReposit.EditMgr.UpdateApplicationRev(applicationRev);
      return true;
    }
    public bool MoveDownScreenInApplicationRev(ApplicationRev applicationRev, ScreenInAppRev screenInAppRev, Screen screen)
    {
      //  Count-1 Because Order start with zero (0) 
      if (screenInAppRev.Order == applicationRev.ListScreenInAppRev.Count - 1) return false;
      // Mirrors the move up: the last order is Count-1, and the neighbour at order+1 is found
      // before the swap.
      var screenInAppRev1 = applicationRev.ListScreenInAppRev.Where(s => s.Order == screenInAppRev.Order + 1).FirstOrDefault();
      screenInAppRev.Order++;
      if (screenInAppRev1 != null) screenInAppRev1.Order--;
      _prirevelReposit.EditMgr.UpdateApplicationRev(applicationRev);
      return true;
    }
    public bool CreateScreenChainForScreen(Screen screen, ScreenChainModel screenChainModel)
    {
      // The chain is built from the model, attached to the screen, and the screen is saved through
      // BinMgr; true is returned in every case.
      var screenChain=_builderHelper.CreateScreenChain(screenChainModel);
      screen.ScreenChain = screenChain;
      _prirevelReposit.BinMgr.UpdateScreen(screen);
      return true;
    }

    //--------------------------------------------------------------
    //  Step & Component
    //--------------------------------------------------------------

    /// <summary>
    /// Create a Step and add it to a Screen.
    /// </summary>
    /// <returns>
    /// True  : OK
    /// False : Error
    /// </returns>
    public bool CreateStepByName(Application application, Screen screenParent, string stepName,
      out Step step,
      out StepInScreen stepInScreen,
      out ErrorEditor error)
    {
      step = null;
      stepInScreen = null;
      error = null;

      // Checks run in this order: project set, name not blank, name unused among the parent
      // screen's steps, then the save. The first failure sets error and returns false.
      if (_currProject == null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrProjectMissing.ToString());
        return false;
      }

      if (string.IsNullOrWhiteSpace(stepName))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsNullOrWhiteSpace.ToString());
        return false;
      }

      var stepFound = _prirevelReposit.BinMgr.FindStepByName(screenParent, stepName);
      if (stepFound != null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }

      step = new Step();
      step.ApplicationId = application.Id;
      step.Name = stepName;
      // A step is saved with the default step model and its container, as BuilderHelper.CreateStep does.
      var stepModel = GetDefaultStepModel();
      step.StepModelId = stepModel.Id;
      step.UIContainer = _builderHelper.CloneUIContainer(stepModel.UIContainer);

      // The step is stored before it is linked, so a failed save leaves the screen unchanged; in
      // that case step is returned non-null while stepInScreen stays null.
      if (!_prirevelReposit.EditMgr.SaveStep(step))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }

      // The zero-based order equals the current count, so the step goes last. For example, a
      // screen with steps at 0 and 1 gives the new step order 2.
      var order = screenParent.ListStepInScreen.Count;
      stepInScreen = new StepInScreen(screenParent.Id, step.Id, order);

      screenParent.AddStepInScreen(stepInScreen);

      // Saves the parent screen with the new link; the step record itself was saved above.
      _prirevelReposit.EditMgr.UpdateScreen(screenParent);

      return true;
    }
    public bool RemoveStepFromScreen(Screen screen, StepInScreen stepInScreen)
    {
      // Returns false without deleting anything when the screen does not hold this link.
      var result = screen.RemoveStepInScreen(stepInScreen);
      if (!result) return false;

      //  remove this step from the application steps too

      _prirevelReposit.EditMgr.RemoveStep(stepInScreen.StepId);

      //  Order remaining steps in Screen
      foreach (var s in screen.ListStepInScreen)
      {
        //  For all step above, we decrement order
        if (s.Order < stepInScreen.Order) continue;
        // Steps at or after the removed order move down by one, closing the gap as for screens:
        // 0,2,3 after removing 1 becomes 0,1,2.
        s.Order--;
      }

      _prirevelReposit.EditMgr.UpdateScreen(screen);
      return true;
    }
    public bool MoveUpStepInScreen(Screen screen, StepInScreen stepInScreen, Step step)
    {
      // Swaps with the step one order above, found before the decrement; the first step (order 0)
      // cannot move.
      if (stepInScreen.Order == 0) return false;
      var stepInScreen1 = screen.ListStepInScreen.Where(s => s.Order == stepInScreen.Order - 1).FirstOrDefault();
      stepInScreen.Order--;
      if (stepInScreen1 != null) stepInScreen1.Order++;
      _prirevelReposit.EditMgr.UpdateScreen(screen);
      return true;
    }
    public bool MoveDownStepInScreen(Screen screen, StepInScreen stepInScreen, Step step)
    {
      //  Count-1 Because Order start with zero (0) 
      if (stepInScreen.Order == screen.ListStepInScreen.Count - 1) return false;
      // The last step, at Count-1, cannot move down; any other step swaps with the step at
      // order+1.
      var stepInScreen1 = screen.ListStepInScreen.Where(s => s.Order == stepInScreen.Order + 1).FirstOrDefault();
      stepInScreen.Order++;
      if (stepInScreen1 != null) stepInScreen1.Order--;
      _prirevelReposit.EditMgr.UpdateScreen(screen);
      return true;
    }

    public bool CreateComponentByName(Step step,
      string componentName,
      ComponentType componentType,
      StepItemPlace stepItemPlace,
      out UIComponentStepItemPlace componentPlace,
      out ErrorEditor error)
    {
      componentPlace = null;
      error = null;

      // Checks the project, a blank name and a name already used in the step before building the
      // component. Each failure returns false with error set and componentPlace null.
      if (_currProject == null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrProjectMissing.ToString());
        return false;
      }
      if (string.IsNullOrWhiteSpace(componentName))
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsNullOrWhiteSpace.ToString());
        return false;
      }
      var componentFound = _prirevelReposit.BinMgr.FindComponentInStepByName(step, componentName);
      if (componentFound != null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }

      //  Create a new component

      UIComponentBase component = null;
      // Only Label, Combobox, RadioButton and TextBox produce a component; any other type leaves
      // it null and fails below. Only the label also assigns Name after construction.
      if (componentType == ComponentType.Label)
      {
        component = new UILabel(componentName);
        component.Name=componentName;
      }
      if (componentType == ComponentType.Combobox)
      {
        component = new UIComboBox(componentName);
      }
      if (componentType == ComponentType.RadioButton)
      {
        component = new UIRadioButton(componentName);
      }
      if (componentType == ComponentType.TextBox)
      {
        component = new UITextBox(componentName);
      }

      if (component == null)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }

      // The helper receives the step's own model together with the requested panel name.
      var stepModelParent = _prirevelReposit.ModelsMgr.FindStepModelById(step.StepModelId);
      var r = _builderHelper.AddComponentToStep(step, stepModelParent, component, stepItemPlace.PanelName);
      if (!r)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }
      // Looks up the resulting place by component name among the step's places; it is null if none
      // matches.
      componentPlace = step.ListUIComponentStepItemPlace.Where(p => p.UIComponent.Name.Equals(component.Name)).FirstOrDefault();

      // The step is saved only after the component is placed; a failed save returns false even
      // though componentPlace is already set.
      var resSave = _prirevelReposit.BinMgr.UpdateStep(step);
      if (!resSave)
      {
        error = new ErrorEditor(DataModelDef.SystemTextCode.ErrStepNameIsAlreadyUsed.ToString());
        return false;
      }

      return true;
    }
    public bool UpdateUILabelTextCode(Step step, UILabel uiLabel, string textCodeId)
    {
      //  UIComponent in a model base
      uiLabel.TextCodeId = textCodeId;

      //  UIComponent in a step
      var compInList = step.ListUIComponentStepItemPlace.Where(csi => csi.UIComponent.Id.Equals(uiLabel.Id)).FirstOrDefault();
      (compInList.UIComponent as UILabel).TextCodeId = textCodeId;

      //  UIComponent ion UIContainer in a Step
      var compInUIContainer = _builderHelper.FindUIComponentById(step.UIContainer, uiLabel.Id);
      (compInUIContainer as UILabel).TextCodeId = textCodeId;

      // The text code is written to the passed label and to the labels with the same Id in the
      // step's place list and in its UIContainer, then the step is saved once.
      _prirevelReposit.BinMgr.UpdateStep(step);
      return true;
    }


    public bool RemoveComponentFromStep(Step step, UIComponentBase component)
    {
      // The helper removes the component using the step's model. The step is then saved, and true
      // is returned whatever the helper did.
      var stepModelParent = _prirevelReposit.ModelsMgr.FindStepModelById(step.StepModelId);
      _builderHelper.RemoveComponentFromStep(step, stepModelParent, component);
      _prirevelReposit.BinMgr.UpdateStep(step);
      return true;
    }

    /// <summary>
    /// Remove all component in the old StepModel and replace then with component from the new StepModel 
    /// Also change ComponentFromStepItemPlace in relation with Component, but keep the StepItemPlace.PanelName
    /// </summary>
    public bool ChangeStepModel(Step step, StepModel stepModel, out ErrorEditor error)
    {
      error = null;
      // The step switches to the new model and a container from CloneUIContainer. Every place
      // entry then loses its StepItemPlace, so the components have no panel under the new model
      // until they are placed again.
      step.StepModelId = stepModel.Id;
      step.UIContainer = _builderHelper.CloneUIContainer(stepModel.UIContainer);

      //  So,we just remove model as a Paren for the using component will update them
      foreach (var item in step.ListUIComponentStepItemPlace)
      {
        item.StepItemPlace = null;
      }
      _prirevelReposit.BinMgr.UpdateStep(step);
      return true;
    }

    public void ChangeComponentPlace(Step step, UIComponentBase uIComponent, bool value)
    {
      // This overload sets the component's ExportIt flag and saves the step through EditMgr.
      uIComponent.ExportIt = value;
      _prirevelReposit.EditMgr.UpdateStep(step);
    }

    public bool ChangeComponentPlace(Step step, UIComponentStepItemPlace componentPlace, StepItemPlace newStepItemPlace)
    {
      // The same place object means no change and no save. Otherwise the component is taken out
      // under the step's model, the place is reassigned, and the component is added under the new
      // place's PanelName before one save.
      if (componentPlace.StepItemPlace == newStepItemPlace) return true;

      var stepModel = _prirevelReposit.ModelsMgr.FindStepModelById(step.StepModelId);
      _builderHelper.RemoveComponentFromStep(step, stepModel, componentPlace.UIComponent);

      componentPlace.StepItemPlace = newStepItemPlace;
      _builderHelper.AddComponentToStep(step, stepModel, componentPlace.UIComponent, componentPlace.StepItemPlace.PanelName);
      //  Save
      _prirevelReposit.BinMgr.UpdateStep(step);
      return true;
    }
    /// <summary>
    /// Move Up a component in the new StepModel the component is in.
    /// The component if moved up under the UIContainer as its index is changed.
    /// This iten index in the Panel under the current StepModel is changed too.
    /// </summary>
    public bool MoveUpComponentInStep(Step step,  UIComponentStepItemPlace componentStepItemPlace)
    {
      //  Panmel=The component is already the first in its panel (stepItemPlace).

      if (componentStepItemPlace.UIComponent.Position == 0) return false;
      // Position is matched across all places in the step, and the neighbour is found before the
      // decrement. For example, components at positions 3 and 2 swap to 2 and 3.
      var componentStepItemPlace1 = step.ListUIComponentStepItemPlace.Where(s => s.UIComponent.Position == componentStepItemPlace.UIComponent.Position - 1).FirstOrDefault();
      componentStepItemPlace.UIComponent.Position--;
      if (componentStepItemPlace1 != null) componentStepItemPlace1.UIComponent.Position++;
      _prirevelReposit.EditMgr.UpdateStep(step);
      return true;
    }
    public bool MoveDownComponentInStep(Step step, UIComponentStepItemPlace componentStepItemPlace)
    {
      //  Count-1 Because Order start with zero (0) 
      if (componentStepItemPlace.UIComponent.Position == step.ListUIComponentStepItemPlace.Count - 1) return false;
      // The last position is Count-1 of the step's place list; any other component swaps with the
      // one at position+1.
      var componentStepItemPlace1 = step.ListUIComponentStepItemPlace.Where(s => s.UIComponent.Position == componentStepItemPlace.UIComponent.Position + 1).FirstOrDefault();
      componentStepItemPlace.UIComponent.Position++;
      if (componentStepItemPlace1 != null) componentStepItemPlace1.UIComponent.Position--;
      _prirevelReposit.EditMgr.UpdateStep(step);
      return true;
    }

    public bool SetIsChecked(Step step, UIRadioButton uiRadioButton, bool? isChecked)
    {
      // isChecked must have a value; .Value throws InvalidOperationException when it is null.
      uiRadioButton.IsChecked = isChecked.Value;

      //  List all button with the same name Group
      var listRadioInGroup = _builderHelper.FindListRadioButtonGroupName(step, uiRadioButton.GroupName);

      // Unchecking changes only this button. Checking clears every other button with the same
      // GroupName, so this becomes the group's only checked button.
      if (!isChecked.Value)
      {
        //  Nothing to change...Just save whatever...
        this.PrirevelReposit.BinMgr.UpdateStep(step);
        return true;
      }

      //  isChecked is TRUE so set IsChecked=FALSE for all other in the group
      foreach (var rad in listRadioInGroup)
      {
        //  Skip the struct radio
        if (rad.Id.Equals(uiRadioButton.Id)) continue;
        // Other buttons are only changed in memory here; the single save below stores them with
        // the step.
        rad.IsChecked = false;
      }

      //  Save

      this.PrirevelReposit.BinMgr.UpdateStep(step);
      return true;
    }
    /// <summary>
    /// Remove a data object (struct and associated values) from database
    /// </summary>
    public bool RemoveData(Application application, DataBase data)
    {
      // The application argument is not passed on; EditMgr removes the data and its result is
      // returned.
      return _prirevelReposit.EditMgr.RemoveData(data);
    }
    //---------------------------------------------------------------------------------------------
    //  Matching for search


    private bool IsUIComponentMatching(SearchParam searchParam, UIComponentBase component)
    {
      // Predicate handed to SearchMatching by both search methods; it dispatches on the search
      // type and rejects any other type.
      if (searchParam.SearchType == SearchType.TextCodeUse) return IsUIComponentMatchingTextCode(searchParam, component);
      if (searchParam.SearchType == SearchType.DataUse) return IsUIComponentMatchingData(searchParam, component);
      return false;
    }
    private bool IsUIComponentMatchingTextCode(SearchParam searchParam, UIComponentBase component)
    {
      var uiLabel = component as UILabel;
      if (uiLabel != null)
      {
        // Only labels can match a text code: the text code's Id must equal the label's TextCodeId.
        if (searchParam.TextCode.Id.Equals(uiLabel.TextCodeId)) return true;
        return false;
      }
      return false;
    }
    private bool IsUIComponentMatchingData(SearchParam searchParam, UIComponentBase component)
    {
      //  DataType is DataTable ...
      var dataTable = searchParam.Data as DataTable;
      if (dataTable != null)
      {
        //------------------------------------
        //  ComboBox control that use a DataTable (DynamicProvider)
        var uiCombo = component as UIComboBox;
        if (uiCombo != null)
        {
          // Matches a combo box whose DataTableId equals the table's Id. Data that is not a
          // DataTable, and any other component, never matches.
          if (dataTable.Id.Equals(uiCombo.DataTableId))
          {
            return true;
          }
        }
        return false;
      }

      //  DataType is something else ... 
      return false;
    }
  }
}
