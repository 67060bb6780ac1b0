/*
 * Creates and persists the runtime (Exe) objects of an application run: the application revision,
 * its run epochs, screens, screen chains and steps. Each new object is saved through ExecResult
 * and then linked to its parent, after which the parent is updated. UI trees for screens, chains
 * and steps are delegated to an ExeUIContentBuilder that this class owns. That builder must
 * receive the application and language, through SetApplication or BuildExeApplicationRev, before
 * BuildExeScreenContent is called. CopyComponentsvalues carries user-entered values from the steps
 * of a previous screen into the matching steps of a new one.
 */
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Linq;

namespace Melrivo.Launcher.Core
{
    public class ExecBuilder
    {
        private IPrirevelReposit _prirevelReposit;
        private BuilderHelper _builderHelper;
        /// <summary>
        /// Built in the constructor with the same repository, and the only path through which UI
        /// content is produced.
        /// </summary>
        private ExeUIContentBuilder _exeUIContentBuilder;

        public ExecBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _exeUIContentBuilder = new ExeUIContentBuilder(prirevelReposit);
            _builderHelper = new BuilderHelper(prirevelReposit);
        }

        /// <summary>
        /// Lets an existing run resume building screens without creating a new revision or epoch.
        /// </summary>
        public void SetApplication(Application application, ExeApplicationRevParams exeApplicationRevParams)
        {
            _exeUIContentBuilder.SetApplication(application);
            _exeUIContentBuilder.SetSelectedLanguage(exeApplicationRevParams.SelectedLanguageCode,
                                                     exeApplicationRevParams.SelectedLangTranslatedTextCode);
        }
        /// <summary>
        /// Returns the new revision and its first run epoch, both already saved and linked.
        /// </summary>
        public void BuildExeApplicationRev(Application application, 
                                           ApplicationRev applicationRev,
                                           ExeApplicationRevParams exeApplicationRevParams,
                                           out ExeApplicationRev exeApplicationRev,
                                           out ExeApplicationRevRunEpoch exeRunEpoch)
        {
            exeApplicationRev = new ExeApplicationRev(applicationRev, exeApplicationRevParams.Name);
            exeApplicationRev.SelectedLanguageCodeId = exeApplicationRevParams.SelectedLanguageCodeId;
            exeApplicationRev.SelectedLangTranslatedTextCodeId = exeApplicationRevParams.SelectedLangTranslatedTextCodeId;
            // The revision is saved before the epoch is created, because the epoch is constructed
            // from it.
            _prirevelReposit.ExecResult.SaveExeApplicationRev(exeApplicationRev);

            // The first epoch starts at the revision's own DTBegin, so both share the same start
            // time.
            exeRunEpoch = new ExeApplicationRevRunEpoch(exeApplicationRev);
            exeRunEpoch.DTBegin = exeApplicationRev.DTBegin;
            _prirevelReposit.ExecResult.SaveExeRunEpoch(exeRunEpoch);
            // Adding the epoch changes the revision, so it is updated after the epoch has been
            // saved.
            exeApplicationRev.AddRunEpoch(exeRunEpoch);
            _prirevelReposit.ExecResult.UpdateExeApplicationRev(exeApplicationRev);

            // Primes the content builder so screens can be built right after this call.
            _exeUIContentBuilder.SetApplication(application);
            _exeUIContentBuilder.SetSelectedLanguage(exeApplicationRevParams.SelectedLanguageCode,
                                                     exeApplicationRevParams.SelectedLangTranslatedTextCode);

        }

        /// <summary>
        /// Opens a further epoch on an existing revision, using the same save, link and update
        /// order as the first epoch.
        /// </summary>
        public void CreateExeApplicationRevRunEpoch(ExeApplicationRev exeApplicationRev,
                                                    out ExeApplicationRevRunEpoch exeRunEpoch)
        {
            exeRunEpoch = new ExeApplicationRevRunEpoch(exeApplicationRev);
            // Unlike the first epoch, later epochs start at the current local time.
            exeRunEpoch.DTBegin = DateTime.Now;
            _prirevelReposit.ExecResult.SaveExeRunEpoch(exeRunEpoch);
            exeApplicationRev.AddRunEpoch(exeRunEpoch);
            _prirevelReposit.ExecResult.UpdateExeApplicationRev(exeApplicationRev);
        }

        /// <summary>
        /// Builds the screen, its chain, then each step's content, and updates the screen once the
        /// steps are attached.
        /// </summary>
        public ExeScreen BuildExeScreenContent(ExeApplicationRevRunEpoch exeRunEpoch, ScreenInAppRev screenInAppRev)
        {
            Screen screen = _prirevelReposit.BinMgr.FindScreenById(screenInAppRev.ScreenId);
            var exeScreen = BuildExeScreen(exeRunEpoch, screenInAppRev, screen);
            BuildExeScreenChain(screen, exeScreen);
            // Steps are built and added in ascending Order from the screen definition.
            var listStepInScreen = screen.ListStepInScreen.OrderBy(sis => sis.Order);
            foreach(var stepInScreen in listStepInScreen)
            {
                Step step = _prirevelReposit.BinMgr.FindStepById(stepInScreen.StepId);
                StepModel stepModel = _prirevelReposit.ModelsMgr.FindStepModelById(step.StepModelId);
                var exeStep = BuildExeStepContent(exeScreen.Id, step, stepModel);
                exeScreen.AddStep(exeStep);        
            }
            // Chain and steps are attached after the initial SaveExeScreen in BuildExeScreen, and
            // this update follows them.
            _prirevelReposit.ExecResult.UpdateExeScreen(exeScreen);
            return exeScreen;

        }

        /// <summary>
        /// Saves the new screen, then adds it to the epoch and updates the epoch, so the epoch's
        /// list holds only saved screens.
        /// </summary>
        public ExeScreen BuildExeScreen(ExeApplicationRevRunEpoch exeRunEpoch, ScreenInAppRev screenInAppRev, Screen screen)
        {
            ExeScreen exeScreen = new ExeScreen(exeRunEpoch.Id, screenInAppRev, screen);
            exeScreen.ExeUIContainer = _exeUIContentBuilder.BuildExeUIContainer(screen.UIContainer);

            // New ScreenItemPlace objects are created and their fields copied, so the Exe screen
            // does not share place instances with the screen definition.
            exeScreen.PlaceScreenChain = new ScreenItemPlace();
            exeScreen.PlaceScreenChain.ScreenItemType = screen.PlaceScreenChain.ScreenItemType;
            exeScreen.PlaceScreenChain.PanelName = screen.PlaceScreenChain.PanelName;
            exeScreen.PlaceSteps = new ScreenItemPlace();
            exeScreen.PlaceSteps.ScreenItemType = screen.PlaceSteps.ScreenItemType;
            exeScreen.PlaceSteps.PanelName = screen.PlaceSteps.PanelName;
            _prirevelReposit.ExecResult.SaveExeScreen(exeScreen);
            exeRunEpoch.AddExeScreen(exeScreen);
            _prirevelReposit.ExecResult.UpdateExeRunEpoch(exeRunEpoch);
            return exeScreen;
        }

        /// <summary>
        /// The step is saved first, so the content builder's UpdateExeStep acts on an existing
        /// record.
        /// </summary>
        public ExeStep BuildExeStepContent(string exeScreenId, Step step, StepModel stepModel)
        {
            var exeStep = CreateExeStep(exeScreenId, step, stepModel);
            _exeUIContentBuilder.BuildExeStepContent(step, exeStep);
            return exeStep;
        }

        /// <summary>
        /// Relies on the new screen containing an ExeStep built from the same Step as each previous
        /// one, since they are paired by StepId.
        /// </summary>
        public void CopyComponentsvalues(ExeScreen prevExeScreen, ExeScreen exeScreen)
        {
            foreach(string prevExeStepId in prevExeScreen.ListExeStepId)
            {
                ExeStep prevExeStep = _prirevelReposit.ExecResult.FindExeStepById(prevExeStepId);
                // Looks up by the original StepId within the new screen, not by Exe id, because
                // Exe ids differ between the two screens.
                ExeStep exeStep = _prirevelReposit.ExecResult.FindExeStepByIdInScreen(exeScreen.Id, prevExeStep.StepId);
                CopyStepComponentsValues(prevExeStep, exeStep);
                _prirevelReposit.ExecResult.UpdateExeStep(exeStep);
            }
        }

        /// <summary>
        /// Links the step to its screen by id before saving.
        /// </summary>
        public ExeStep CreateExeStep(string exeScreenId, Step step, StepModel stepModel)
        {
            ExeStep exeStep = new ExeStep(step, stepModel);
            exeStep.ExeScreenId = exeScreenId;
            _prirevelReposit.ExecResult.SaveExeStep(exeStep);            
            return exeStep;
        }

        // PRIVATE PART -------------------------------------------------------

        private void BuildExeScreenChain(Screen screen, ExeScreen exeScreen)
        {
            // The chain's UI is built without a step, so none of its components are collected as
            // step items.
            ExeScreenChain exeScreenChain = new ExeScreenChain();
            exeScreenChain.ScreenChainId = screen.ScreenChain.Id;
            exeScreenChain.ExeUIContainer = _exeUIContentBuilder.BuildExeUIContainer(screen.ScreenChain.UIContainer);
            exeScreen.ExeScreenChain = exeScreenChain;
            // Each chain command is wrapped in an ExeScreenChainCmd in the definition's list
            // order.
            foreach(ScreenChainCmd cmd in screen.ScreenChain.ListScreenChainCmd)
            {
                ExeScreenChainCmd exeCmd = new ExeScreenChainCmd(cmd);
                exeScreenChain.AddCmd(exeCmd);
            }
        }

        /// <summary>
        /// Starts the recursive copy at the step's root container.
        /// </summary>
        private void CopyStepComponentsValues(ExeStep prevExeStep, ExeStep exeStep)
        {
            CopyComponentValues(prevExeStep.ExeUIContainer, exeStep.ExeUIContainer);
        }

        /// <summary>
        /// Dispatches on the previous component's type and assumes the new one has the same type.
        /// Labels copy nothing because their text comes from translation.
        /// </summary>
        private void CopyComponentValues(ExeUIComponentBase prevExeComponent, ExeUIComponentBase exeComponent)
        {
            if (prevExeComponent is ExeUIContainerBase)
                CopyContainerValues(prevExeComponent as ExeUIContainerBase, exeComponent as ExeUIContainerBase);
            else if (prevExeComponent is ExeUILabel)
                return;
            else if (prevExeComponent is ExeUIComboBox)
            {
                var prevExeUIComboBox = prevExeComponent as ExeUIComboBox;
                var exeUIComboBox = exeComponent as ExeUIComboBox;
                if(prevExeUIComboBox.ExeDataTableRowSelected != null)
                {
                    // A new row object is built so the new combo does not share a row instance
                    // with the previous screen. A null previous selection leaves the new combo's
                    // selection as built.
                    exeUIComboBox.ExeDataTableRowSelected = new ExeDataTableRow(prevExeUIComboBox.ExeDataTableRowSelected.DataTableRowId);
                    foreach (var prevExeCell in prevExeUIComboBox.ExeDataTableRowSelected.ListExeDataTableCell)
                    {
                        // Each cell is cloned under the new row's id while keeping its column id.
                        ExeDataTableCellBase exeCell = ExeCommon.CloneExeDataTableCell(prevExeCell.ColumnId,
                                                                                       exeUIComboBox.ExeDataTableRowSelected.DataTableRowId,
                                                                                       prevExeCell);
                        exeUIComboBox.ExeDataTableRowSelected.AddExeDataTableCell(exeCell);
                    }
                }
            }
            else if (prevExeComponent is ExeUITextBox)
            {
                // Only user-editable state is copied: text for text boxes here, and the checked
                // state for radio buttons below.
                var prevExeTextBox = prevExeComponent as ExeUITextBox;
                var exeTextBox = exeComponent as ExeUITextBox;
                exeTextBox.Text = prevExeTextBox.Text;
            }
            else if(prevExeComponent is ExeUIRadioButton)
            {
                var prevExeRadioButton = prevExeComponent as ExeUIRadioButton;
                var exeRadioButton = exeComponent as ExeUIRadioButton;
                exeRadioButton.IsChecked = prevExeRadioButton.IsChecked;
            }
            else
                throw new Exception("Component not yet managed!");
        }

        /// <summary>
        /// Walks both trees in parallel. Container types other than the three handled here copy
        /// nothing.
        /// </summary>
        private void CopyContainerValues(ExeUIContainerBase prevExeUIContainer, ExeUIContainerBase exeUIContainer)
        {
            if (prevExeUIContainer is ExeUIStackPanel)
            {
                ExeUIStackPanel exeUIStackPanel      = prevExeUIContainer as ExeUIStackPanel;
                ExeUIStackPanel exeUIStackPanelClone = exeUIContainer as ExeUIStackPanel;
                foreach (ExeUIComponentBase prevExeUIComponent in exeUIStackPanel.ListUIComponent)
                {
                    // Children are paired by UIComponentId rather than by position, so the pairing
                    // holds even if their order differs.
                    ExeUIComponentBase exeUIComponent = exeUIStackPanelClone.ListUIComponent.Where(c => c.UIComponentId.Equals(prevExeUIComponent.UIComponentId)).FirstOrDefault();
                    CopyComponentValues(prevExeUIComponent, exeUIComponent);
                }
            }
            else if (prevExeUIContainer is ExeUIDockPanel)
            {
                // Dock panels are paired slot by slot, in a fixed order of bottom, center, left,
                // right and top.
                ExeUIDockPanel    exeUIDockPanel      = prevExeUIContainer as ExeUIDockPanel;
                ExeUIDockPanel    exeUIDockPanelClone = exeUIContainer      as ExeUIDockPanel;
                CopyComponentValues(exeUIDockPanel.UIComponentBottom, exeUIDockPanelClone.UIComponentBottom);
                CopyComponentValues(exeUIDockPanel.UIComponentCenter, exeUIDockPanelClone.UIComponentCenter);
                CopyComponentValues(exeUIDockPanel.UIComponentLeft  , exeUIDockPanelClone.UIComponentLeft);
                CopyComponentValues(exeUIDockPanel.UIComponentRight , exeUIDockPanelClone.UIComponentRight);
                CopyComponentValues(exeUIDockPanel.UIComponentTop   , exeUIDockPanelClone.UIComponentTop);
            }
            else if (prevExeUIContainer is ExeUIGrid2Col1Line)
            {
                // Grid cells are paired left to left and right to right.
                ExeUIGrid2Col1Line exeUIGrid2Col1Line      = prevExeUIContainer as ExeUIGrid2Col1Line;
                ExeUIGrid2Col1Line exeUIGrid2Col1LineClone = exeUIContainer     as ExeUIGrid2Col1Line;
                CopyComponentValues(exeUIGrid2Col1Line.UIComponentLeft , exeUIGrid2Col1LineClone.UIComponentLeft);
                CopyComponentValues(exeUIGrid2Col1Line.UIComponentRight, exeUIGrid2Col1LineClone.UIComponentRight);
            }
        }

    }
}
