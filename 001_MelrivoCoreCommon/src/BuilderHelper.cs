/*
 * Builds and edits the design-time model of an application through the repository's BinMgr:
 * applications with their first revision, screens and screen chains, steps, UI component trees,
 * data-table columns, rows and cells, and text codes with their translations. Most creation
 * methods follow one order: the new object is saved, its Id is then copied into a child or link
 * object, and the parent holding that link is updated, so the save and update calls must keep that
 * sequence. The UI helpers copy component trees, search them depth first by container name or
 * component Id, and add or remove components, with only stack panels accepting changes. The one
 * piece of shared state is the repository given to the constructor.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Core.Common
{
    public class BuilderHelper
    {
        /// <summary>
        /// Repository given to the constructor; every persisting method reads BinMgr or SettingsMgr
        /// from it, while the syntax check, tree search and clone methods never touch it.
        /// </summary>
        IPrirevelReposit _prirevelReposit = null;

        public BuilderHelper(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        /// Exposes the same repository, so callers can reach BinMgr and SettingsMgr directly
        /// alongside the helper.
        /// </summary>
        public IPrirevelReposit PrirevelReposit
        {
            get { return _prirevelReposit; }
        }

        /// <summary>
        /// 
        ///     Check if the text has a valide syntax for a code
        ///     
        /// </summary>
        public bool CheckTextCodeSyntax(string text)
        {
            // Null, empty and whitespace-only text are rejected before any character is examined.
            if (string.IsNullOrWhiteSpace(text))
                return false;
            if (text.Contains(" "))
                return false;
            // Accepted text is made only of letters, digits and underscores as
            // char.IsLetterOrDigit sees them, which includes non-Latin letters and digits:
            // 'Btn_Ok2' passes, while 'Btn-Ok' fails on the hyphen.
            foreach (char c in text)
            {
                if (c == '_') continue;
                if (char.IsLetterOrDigit(c)) continue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 
        ///     Create an application and its first revision
        ///     
        /// </summary>
        public bool CreateApplicationAndFirstRev(string appName, out Application app, out ApplicationRev appRev)
        {
            // The application is saved first because its Id is then copied into the 'not set'
            // translation table and the revision; it is updated again at the end, after the
            // revision has been added to it in memory.
            app = new Application();
            app.Name = appName;
            _prirevelReposit.BinMgr.SaveApplication(app);

            // Create and add 'LanguageCode Not Set'
            LanguageCode languageCodeNotSet = _prirevelReposit.SettingsMgr.GetLanguageCodeNotSet();
            // Every new application gets a translation table for the 'not set' language code read
            // from the settings store; the table is saved before being registered with the
            // application's I18nMgr.
            LangTranslatedTextCode lttc = new LangTranslatedTextCode();
            lttc.ApplicationId = app.Id;
            lttc.LanguageCodeId = languageCodeNotSet.Id;
            _prirevelReposit.BinMgr.SaveLangTranslatedTextCode(lttc);
            app.I18nMgr.SetLangNotSetTranslatedTextCode(languageCodeNotSet, lttc);

            // Create the first application revision
            appRev = new ApplicationRev();
            appRev.ApplicationId = app.Id;
            // The first revision is numbered 1; it is saved before AddApplicationRev so it already
            // has its Id when linked.
            appRev.RevNum = 1;
            _prirevelReposit.BinMgr.SaveApplicationRev(appRev);
            app.AddApplicationRev(appRev);
            _prirevelReposit.BinMgr.UpdateApplication(app);
            return true;
        }

        /// <summary>
        /// 
        ///     Create a screen base on created 'screenModel' and 'screenChainModel'
        ///     
        /// </summary>
        public Screen CreateScreenWithScreenChain(Application application, ScreenModel screenModel, ScreenChainModel screenChainModel, ApplicationRev appRev, string name, int posScreenInApp)
        {
            Screen screen;
            ScreenInAppRev screenInAppRev;
            // CreateScreen has already saved the screen and linked it into the revision, so when
            // the chain is attached here the screen is updated a second time.
            if (CreateScreen(application, appRev, screenModel, name, posScreenInApp, out screen, out screenInAppRev) == false)
                return null;

            // The chain object is not saved by itself here; it is only assigned to the screen, and
            // the screen update that follows is the only persisting call.
            ScreenChain screenChain = CreateScreenChain(screenChainModel);
            screen.ScreenChain = screenChain;
            _prirevelReposit.BinMgr.UpdateScreen(screen);

            return screen;
        }

        /// <summary>
        /// 
        ///     Create a screen base on created 'screenModel'
        ///     
        /// </summary>
        public bool CreateScreen(Application application, ApplicationRev appRev, ScreenModel screenModel, string name, int posScreenInApp, out Screen screen, out ScreenInAppRev screenInAppRev)
        {
            // The screen takes a deep copy of the model's UI tree and new place objects copying
            // the model's item type and panel name, so later edits to the screen do not alter the
            // screen model. The model's PlaceScreenChain and PlaceSteps must be set, because their
            // members are read without checks.
            screen = new Screen();
            screen.ApplicationId = application.Id;
            screen.ScreenModelId = screenModel.Id;
            screen.Name = name;
            screen.UIContainer = CloneUIContainer(screenModel.UIContainer);
            screen.PlaceScreenChain = new ScreenItemPlace();
            screen.PlaceScreenChain.ScreenItemType = screenModel.PlaceScreenChain.ScreenItemType;
            screen.PlaceScreenChain.PanelName = screenModel.PlaceScreenChain.PanelName;
            screen.PlaceSteps = new ScreenItemPlace();
            screen.PlaceSteps.ScreenItemType = screenModel.PlaceSteps.ScreenItemType;
            screen.PlaceSteps.PanelName = screenModel.PlaceSteps.PanelName;

            // Saved before the link is built, because the ScreenInAppRev is created from
            // screen.Id.
            _prirevelReposit.BinMgr.SaveScreen(screen);

            // Add screen to ApplicationRev
            screenInAppRev = new ScreenInAppRev(appRev.Id, screen.Id, posScreenInApp);
            // posScreenInApp is stored as given; it is not compared with the positions of screens
            // already in the revision.
            appRev.AddScreenInAppRev(screenInAppRev);
            _prirevelReposit.BinMgr.UpdateApplicationRev(appRev);

            return true;
        }

        /// <summary>
        /// 
        ///     Create a special kind of Screen used for building chain of screen.
        ///     
        /// </summary>
        public ScreenChain CreateScreenChain(ScreenChainModel screenChainModel)
        {
            // The chain's UI tree is deep-copied from the chain model, and each command model
            // becomes a new command holding the same type and text code, in the model's list
            // order.
            ScreenChain screenChain = new ScreenChain();
            screenChain.ScreenChainModelId = screenChainModel.Id;
            screenChain.UIContainer = CloneUIContainer(screenChainModel.UIContainer);
            foreach (ScreenChainCmdModel cmdModel in screenChainModel.ListScreenChainCmdModel)
            {
                ScreenChainCmd cmd = CreateScreenChainCmd(cmdModel);
                screenChain.ListScreenChainCmd.Add(cmd);
            }
            return screenChain;
        }

        /// <summary>
        /// 
        ///     Create command model from cmd model
        ///     
        /// </summary>
        public ScreenChainCmd CreateScreenChainCmd(ScreenChainCmdModel cmdModel)
        {
            ScreenChainCmd cmd = new ScreenChainCmd();
            cmd.ScreenChainCmdType = cmdModel.ScreenChainCmdType;
            cmd.TextCode = cmdModel.TextCode;
            return cmd;
        }

        /// <summary>
        /// 
        ///     Create a step base on created 'stepModel'
        ///     
        /// </summary>
        public Step CreateStep(Application application, StepModel stepModel, string name, Screen screen, int posInScreen)
        {
            // Same order as CreateScreen: the step is filled, saved so its Id exists, linked to
            // the screen through a StepInScreen at posInScreen, and the screen is then updated.
            Step step = new Step();
            step.ApplicationId = application.Id;
            step.Name = name;
            step.StepModelId = stepModel.Id;
            step.UIContainer = CloneUIContainer(stepModel.UIContainer);

            _prirevelReposit.BinMgr.SaveStep(step);

            // Add step to Screen
            StepInScreen sis = new StepInScreen(screen.Id, step.Id, posInScreen);
            screen.AddStepInScreen(sis);
            _prirevelReposit.BinMgr.UpdateScreen(screen);

            return step;
        }

        /// <summary>
        /// 
        ///     Add a component to a step
        ///     
        /// </summary>
        public bool AddComponentToStep(Step step, StepModel stepModel, UIComponentBase component, string placeName)
        {
            // Find panel in stepModele by placeName and add UIComponent on it in step
            StepItemPlace stepItemPlace = stepModel.ListStepItemPlace.Find(p => p.PanelName.Equals(placeName, StringComparison.InvariantCultureIgnoreCase));
            // The place name must exist both among the step model's item places and as a container
            // name in the step's own UI tree; a miss in either returns false with nothing changed.
            // Both searches ignore case, so 'Main' matches 'MAIN'.
            if (stepItemPlace == null)
                return false;

            // Find UIContainer with placeName in step to add the component
            UIContainerBase uiContainer = FindUIContainer(step.UIContainer, placeName);
            if (uiContainer == null)
                return false;

            // Add component
            UIComponentStepItemPlace componentStepItemPlace = new UIComponentStepItemPlace();
            // The link records which model place holds the component; RemoveComponentFromStep
            // later reads its StepItemPlace.PanelName to find the container again.
            componentStepItemPlace.UIComponent = component;
            componentStepItemPlace.StepItemPlace = stepItemPlace;
            step.AddUIComponentStepItemPlace(componentStepItemPlace);

            // Add component on UIV container
            AddComponentOnContainer(uiContainer, component);
            // The result of AddComponentOnContainer is not passed on: true comes back once the
            // link is recorded, and a container other than a stack panel throws from that call
            // after the link has already been added to the step.
            return true;
        }

        /// <summary>
        /// 
        ///     Remove a component from a step
        ///     
        /// </summary>
        public bool RemoveComponentFromStep(Step step, StepModel stepModel, UIComponentBase component)
        {
            // The link is chosen by comparing component Ids, and only the first matching link is
            // used; a component the step does not hold returns false.
            UIComponentStepItemPlace componentStepItemPlace = step.ListUIComponentStepItemPlace.Where(sip => sip.UIComponent.Id.Equals(component.Id)).FirstOrDefault();
            if (componentStepItemPlace == null)
                return false;
            // A link with no place is dropped from the step and false is returned, because no
            // container can be located for it.
            if (componentStepItemPlace.StepItemPlace == null)
            {
                step.RemoveUIComponentStepItemPlace(componentStepItemPlace);
                return false;
            }

            // Find panel in stepModele by place and add UIComponent on it in step
            StepItemPlace stepItemPlace = stepModel.ListStepItemPlace.Find(p => p.PanelName.Equals(componentStepItemPlace.StepItemPlace.PanelName, StringComparison.InvariantCultureIgnoreCase));
            // When the model place or the container is missing, nothing is removed; the link
            // leaves the step only once the container is found, and the stack panel's own result
            // becomes the return value.
            if (stepItemPlace == null)
                return false;

            // Find UIContainer with place in step to remove the component
            UIContainerBase uiContainer = FindUIContainer(step.UIContainer, componentStepItemPlace.StepItemPlace.PanelName);
            if (uiContainer == null)
                return false;

            // Remove from step
            step.RemoveUIComponentStepItemPlace(componentStepItemPlace);

            // Remove component on UIV container
            return RemoveComponentFromContainer(uiContainer, componentStepItemPlace.UIComponent);
        }

        /// <summary>
        /// 
        ///     Add a component into a container
        ///     
        /// </summary>
        public bool AddComponentOnContainer(UIContainerBase container, UIComponentBase component)
        {
            // Only a UIStackPanel accepts components; a dock panel and any other container type
            // throw, so callers must target stack panels.
            UIStackPanel uiStackPanel = container as UIStackPanel;
            if (uiStackPanel != null)
            {
                return uiStackPanel.AddComponent(component);
            }

            UIDockPanel uiDockPanel = container as UIDockPanel;
            if (uiDockPanel != null)
            {
                throw new Exception("DockPanel final! non");
            }

            throw new Exception("UIContainer not defined!");
        }

        /// <summary>
        /// 
        ///     Remove a component from a container
        ///     
        /// </summary>
        public bool RemoveComponentFromContainer(UIContainerBase container, UIComponentBase component)
        {
            // Same rule as adding: any container other than a stack panel throws.
            UIStackPanel uiStackPanel = container as UIStackPanel;
            if (uiStackPanel != null)
            {
                return uiStackPanel.RemoveComponent(component);
            }
            throw new Exception("RemoveComponentFromContainer(): UIContainer not defined!");
        }

        /// <summary>
        /// 
        ///     Copy the content of 'UIContainerBase' to a new 'UIContainerBase'
        ///     
        /// </summary>
        public UIContainerBase CloneUIContainer(UIContainerBase container)
        {
            // Three container kinds are copied into new instances with their settings: two-column
            // grid, dock panel and stack panel. Children go through CloneUIComponent, which sends
            // nested containers back here, so the whole tree is copied. Empty grid and dock slots
            // stay null in the copy, Id is not taken from the source, and any other container type
            // yields null.
            UIGrid2Col1Line uiG2C1L = container as UIGrid2Col1Line;
            if (uiG2C1L != null)
            {
                UIGrid2Col1Line uiG2C1LCopy = new UIGrid2Col1Line();
                uiG2C1LCopy.Name = uiG2C1L.Name;
                uiG2C1LCopy.ExportIt = uiG2C1L.ExportIt;
                if (uiG2C1L.UIComponentLeft != null) uiG2C1LCopy.UIComponentLeft = CloneUIComponent(uiG2C1L.UIComponentLeft);
                if (uiG2C1L.UIComponentRight != null) uiG2C1LCopy.UIComponentRight = CloneUIComponent(uiG2C1L.UIComponentRight);
                return uiG2C1LCopy;
            }

            UIDockPanel uiDock = container as UIDockPanel;
            if (uiDock != null)
            {
                UIDockPanel uiDockCopy = new UIDockPanel();
                uiDockCopy.Name = uiDock.Name;
                uiDockCopy.ExportIt = uiDock.ExportIt;
                if (uiDock.UIComponentBottom != null) uiDockCopy.UIComponentBottom = CloneUIComponent(uiDock.UIComponentBottom);
                if (uiDock.UIComponentCenter != null) uiDockCopy.UIComponentCenter = CloneUIComponent(uiDock.UIComponentCenter);
                if (uiDock.UIComponentLeft != null) uiDockCopy.UIComponentLeft = CloneUIComponent(uiDock.UIComponentLeft);
                if (uiDock.UIComponentRight != null) uiDockCopy.UIComponentRight = CloneUIComponent(uiDock.UIComponentRight);
                if (uiDock.UIComponentTop != null) uiDockCopy.UIComponentTop = CloneUIComponent(uiDock.UIComponentTop);
                return uiDockCopy;
            }

            UIStackPanel uiSp = container as UIStackPanel;
            if (uiSp != null)
            {
                UIStackPanel uiCopy = new UIStackPanel();
                uiCopy.Name = uiSp.Name;
                uiCopy.Orientation = uiSp.Orientation;
                uiCopy.HorAlignement = uiSp.HorAlignement;
                uiCopy.VertAlignement = uiSp.VertAlignement;
                uiCopy.ExportIt = uiSp.ExportIt;
                // Children are added in list order through AddComponent, so the copy keeps the
                // source order.
                foreach (UIComponentBase uiComponent in uiSp.ListUIComponent)
                {
                    UIComponentBase uiCopyComponent = CloneUIComponent(uiComponent);
                    uiCopy.AddComponent(uiCopyComponent);
                }
                return uiCopy;
            }

            return null;
        }

        /// <summary>
        /// 
        ///     Copy the contenet of 'UIComponentBase' to a new 'UIComponentBase'
        ///     
        /// </summary>
        public UIComponentBase CloneUIComponent(UIComponentBase componentSrc)
        {
            // Containers go back to CloneUIContainer; labels are copied by name, text code Id,
            // position and export flag; any other component type throws, which makes a step,
            // screen or chain creation fail if its model holds one.
            UIContainerBase uiContainer = componentSrc as UIContainerBase;
            if (uiContainer != null)
                return CloneUIContainer(uiContainer);

            UILabel uiL = componentSrc as UILabel;
            if (uiL != null)
            {
                UILabel uiLabel = new UILabel(uiL.Name);
                uiLabel.TextCodeId = uiL.TextCodeId;
                uiLabel.Position = uiL.Position;
                uiLabel.ExportIt = uiL.ExportIt;
                return uiLabel;
            }
            throw new Exception("BuilderHelper.CloneUIComponent() case not yet implemented!");
        }

        /// <summary>
        /// 
        ///     Give back UIOrientation in container
        ///     
        /// </summary>
        public UIContainerBase GetUIContainerOrientation(UIContainerBase uiContainerParent, string partName, out UIOrientation uiOrientation)
        {
            // Horizontal is the out value whenever null is returned, that is when no container has
            // that name or it is not a stack panel, so callers must test the returned container
            // rather than the orientation.
            uiOrientation = UIOrientation.Horizontal;
            UIContainerBase uiContainer = FindUIContainer(uiContainerParent, partName);
            if (uiContainer == null)
                return null;

            UIStackPanel uiStackPanel = uiContainer as UIStackPanel;
            if (uiStackPanel != null)
            {
                uiOrientation = uiStackPanel.Orientation;
                return uiContainer;
            }

            return null;
        }

        /// <summary>
        /// 
        ///     Set UIOrientation in container
        ///     
        /// </summary>
        public bool SetUIContainerOrientation(UIContainerBase uiContainerParent, string partName, UIOrientation orientation)
        {
            // Returns true only when the named container exists and is a stack panel; other kinds
            // are left unchanged and give false.
            UIContainerBase uiContainer = FindUIContainer(uiContainerParent, partName);
            if (uiContainer == null)
                return false;

            UIStackPanel uiStackPanel = uiContainer as UIStackPanel;
            if (uiStackPanel != null)
            {
                uiStackPanel.Orientation = orientation;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        ///     Find a component using 'componentId' in 'uiContainer'
        ///     
        /// </summary>
        public UIComponentBase FindUIComponentById(UIComponentBase uiContainer, string componentId)
        {
            // Search order is the node itself, then grid left then right, stack panel children in
            // list order, dock slots bottom, center, left, right, top; the first match wins and a
            // leaf that does not match returns null.
            if (uiContainer == null)
                return null;

            if (uiContainer.Id.Equals(componentId))
                return uiContainer;

            UIComponentBase finded;

            UIGrid2Col1Line uiG2C1L = uiContainer as UIGrid2Col1Line;
            if (uiG2C1L != null)
            {
                finded = FindUIComponentById(uiG2C1L.UIComponentLeft, componentId);
                if (finded != null) return finded;
                finded = FindUIComponentById(uiG2C1L.UIComponentRight, componentId);
                if (finded != null) return finded;
                return null;
            }

            UIStackPanel uiStackPanel = uiContainer as UIStackPanel;
            if (uiStackPanel != null)
            {
                foreach (UIComponentBase uiComp in uiStackPanel.ListUIComponent)
                {
                    finded = FindUIComponentById(uiComp, componentId);
                    if (finded != null)
                        return finded;
                }
                return null;
            }

            UIDockPanel uiDockPanel = uiContainer as UIDockPanel;
            if (uiDockPanel != null)
            {
                finded = FindUIComponentById(uiDockPanel.UIComponentBottom, componentId);
                if (finded != null) return finded;
                finded = FindUIComponentById(uiDockPanel.UIComponentCenter, componentId);
                if (finded != null) return finded;
                finded = FindUIComponentById(uiDockPanel.UIComponentLeft, componentId);
                if (finded != null) return finded;
                finded = FindUIComponentById(uiDockPanel.UIComponentRight, componentId);
                if (finded != null) return finded;
                finded = FindUIComponentById(uiDockPanel.UIComponentTop, componentId);
                if (finded != null) return finded;
                return null;
            }
            return null;
        }

        /// <summary>
        /// Run-time twin of FindUIComponentById: depth-first search of an Exe component tree by Id.
        /// </summary>
        public ExeUIComponentBase FindExeUIComponentById(ExeUIComponentBase exeUIComponent, string componentId)
        {
            // componentId must not be null, since Equals is called on it; the comparison is
            // ordinal and case-sensitive.
            if (exeUIComponent == null)
                return null;
            if (componentId.Equals(exeUIComponent.Id))
                return exeUIComponent;

            foreach (ExeUIComponentBase child in ListExeUIComponentChildren(exeUIComponent))
            {
                ExeUIComponentBase found = FindExeUIComponentById(child, componentId);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The children of a run-time container, in slot order, empty slots left out; a leaf has
        /// none.
        /// </summary>
        public static IEnumerable<ExeUIComponentBase> ListExeUIComponentChildren(ExeUIComponentBase exeUIComponent)
        {
            // Starts as an empty array so a leaf yields nothing; dock slots are listed bottom,
            // center, left, right, top, the same order the design-time search uses, and the final
            // filter drops null slots from every kind.
            IEnumerable<ExeUIComponentBase> listChild = new ExeUIComponentBase[0];
            if (exeUIComponent is ExeUIStackPanel exeStackPanel)
                listChild = exeStackPanel.ListUIComponent;
            else if (exeUIComponent is ExeUIDockPanel exeDockPanel)
                listChild = new[] { exeDockPanel.UIComponentBottom, exeDockPanel.UIComponentCenter, exeDockPanel.UIComponentLeft, exeDockPanel.UIComponentRight, exeDockPanel.UIComponentTop };
            else if (exeUIComponent is ExeUIGrid2Col1Line exeGrid)
                listChild = new[] { exeGrid.UIComponentLeft, exeGrid.UIComponentRight };
            return listChild.Where(c => c != null);
        }

        /// <summary>
        /// 
        ///     Find container by its 'containerName'
        ///     
        /// </summary>
        public UIContainerBase FindUIContainer(UIContainerBase uiContainerParent, string containerName)
        {
            // A null parent or an empty name returns null at once; names are compared ignoring
            // case.
            if (uiContainerParent == null)
                return null;

            if (String.IsNullOrEmpty(containerName))
                return null;

            // Only container nodes are matched and descended into, so a name carried by a label or
            // other leaf is never found.
            if (uiContainerParent.Name.Equals(containerName, StringComparison.InvariantCultureIgnoreCase))
                return uiContainerParent;

            UIGrid2Col1Line uiG2C1L = uiContainerParent as UIGrid2Col1Line;
            if (uiG2C1L != null)
            {
                if (uiG2C1L.UIComponentLeft is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiG2C1L.UIComponentLeft as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }

                if (uiG2C1L.UIComponentRight is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiG2C1L.UIComponentRight as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }
            }

            UIStackPanel uiStackPanel = uiContainerParent as UIStackPanel;
            if (uiStackPanel != null)
            {
                foreach (UIComponentBase uiComp in uiStackPanel.ListUIComponent)
                {
                    if (uiComp is UIContainerBase)
                    {
                        UIContainerBase finded = FindUIContainer(uiComp as UIContainerBase, containerName);
                        if (finded != null)
                            return finded;
                    }
                }
            }

            // Example: searching 'body' from a dock named 'root' whose bottom slot holds a stack
            // panel 'footer' and whose center holds 'body': 'footer' and all containers inside it
            // are searched first, then 'body' in the center is returned, so a same-named container
            // in the left, right or top slot is never reached.
            UIDockPanel uiD = uiContainerParent as UIDockPanel;
            if (uiD != null)
            {
                if (uiD.UIComponentBottom is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiD.UIComponentBottom as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }

                if (uiD.UIComponentCenter is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiD.UIComponentCenter as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }

                if (uiD.UIComponentLeft is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiD.UIComponentLeft as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }

                if (uiD.UIComponentRight is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiD.UIComponentRight as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }

                if (uiD.UIComponentTop is UIContainerBase)
                {
                    UIContainerBase finded = FindUIContainer(uiD.UIComponentTop as UIContainerBase, containerName);
                    if (finded != null)
                        return finded;
                }
            }

            return null;
        }

        /// <summary>
        /// 
        ///     Find Radio button by group name
        ///     
        /// </summary>
        public List<UIRadioButton> FindListRadioButtonGroupName(Step step, string groupName)
        {
            // Only components linked directly to the step are checked, not ones nested inside
            // containers; group names match ignoring case, a null groupName matches buttons whose
            // GroupName is null, and no match gives an empty list.
            List<UIRadioButton> list = new List<UIRadioButton>();
            foreach (UIComponentStepItemPlace uicsip in step.ListUIComponentStepItemPlace)
            {
                UIRadioButton uiRB = uicsip.UIComponent as UIRadioButton;
                if (uiRB != null)
                {
                    if (string.Equals(uiRB.GroupName, groupName, StringComparison.InvariantCultureIgnoreCase))
                        list.Add(uiRB);
                }
            }
            return list;
        }

        /// <summary>
        /// 
        ///     Create a column in DataTable
        ///     
        /// </summary>
        public DataTableColumnString CreateDataTableColumnString(Application application, DataTable dataTable, string colName)
        {
            // The column is added and the table structure updated before any row is touched; then
            // each row Id is loaded through BinMgr, the row gets an empty string cell for the new
            // column, and the row is updated. For a table with 3 rows this makes 1 structure
            // update, 3 row loads and 3 row updates.
            DataTableColumnString dtcs = new DataTableColumnString();
            dtcs.DataTableId = dataTable.Id;
            dtcs.Name = colName;
            dataTable.AddColumn(dtcs);
            _prirevelReposit.BinMgr.UpdateDataObjectStruct(dataTable);

            // Add cell in each row
            foreach (string rowId in dataTable.ListRowId)
            {
                DataTableRow dtr = _prirevelReposit.BinMgr.FindDataTableRowById(application, dataTable.Id, rowId);
                CreateDataTableCellInRow(dtr, dtcs);
                _prirevelReposit.BinMgr.UpdateDataTableRow(dtr);
            }

            return dtcs;
        }

        /// <summary>
        /// 
        ///     Delete all DataTable rows
        ///     
        /// </summary>
        public bool DeleteDataTableAllRows(DataTable dt)
        {
            // The loop ends only because RemoveRow takes the Id out of ListRowId; each pass
            // deletes the first row from storage and from the table, and the structure is updated
            // once at the end. An already empty table still returns true.
            while (dt.ListRowId.Count() > 0)
            {
                string rowId = dt.ListRowId.First();
                _prirevelReposit.BinMgr.RemoveDataTableRow(rowId);
                dt.RemoveRow(rowId);
            }
            _prirevelReposit.BinMgr.UpdateDataObjectStruct(dt);

            return true;
        }

        /// <summary>
        /// 
        ///     Create a row in DataTable with full empty cells
        ///     
        /// </summary>
        public DataTableRow CreateDataTableRowWithCells(DataTable dt)
        {
            // The row is saved before cells are made, so their RowId comes from it; then one cell
            // per column is added, columns other than string columns getting none, the row is
            // updated, added to the table, and the table structure is updated last.
            DataTableRow dtrNew = new DataTableRow();
            dtrNew.DataTableId = dt.Id;
            dtrNew.ApplicationId = dt.ApplicationId;
            _prirevelReposit.BinMgr.SaveDataTableRow(dtrNew);

            // Create a cell in row for each column
            foreach (DataTableColumnBase col in dt.ListColumn)
            {
                CreateDataTableCellInRow(dtrNew, col);
            }
            _prirevelReposit.BinMgr.UpdateDataTableRow(dtrNew);

            dt.AddRow(dtrNew);
            _prirevelReposit.BinMgr.UpdateDataObjectStruct(dt);

            return dtrNew;
        }

        /// <summary>
        /// 
        ///     Create a new empty cell in the specific row depending on the column type
        ///     
        /// </summary>
        public DataTableCellBase CreateDataTableCellInRow(DataTableRow row, DataTableColumnBase column)
        {
            // Only string columns produce a cell, set to the empty string and added to the row;
            // the caller saves the row.
            DataTableColumnString dtcs = column as DataTableColumnString;
            if (dtcs != null)
            {
                DataTableCellString dtce = new DataTableCellString();
                dtce.ColumnId = dtcs.Id;
                dtce.RowId = row.Id;
                dtce.Value = "";
                row.AddCell(dtce);
                return dtce;
            }

            return null;
        }

        /// <summary>
        /// 
        ///     Set a value in a cell for 'column' depending on datatypes
        ///     
        /// </summary>
        public DataTableCellBase SetDataTableRowValue(DataTable dt, DataTableRow row, string colName, object cellValue)
        {
            // Column names match exactly and case-sensitively, first match; an unknown name
            // returns null and nothing changes.
            DataTableColumnBase column = dt.ListColumn.Where(c => c.Name.Equals(colName)).FirstOrDefault();
            if (column == null)
                return null;

            return SetDataTableRowValue(dt, row, column, cellValue);
        }

        /// <summary>
        /// 
        ///     Set a value in a cell for 'column' depending on datatypes
        ///     
        /// </summary>
        public DataTableCellBase SetDataTableRowValue(DataTable dt, DataTableRow row, DataTableColumnBase column, object cellValue)
        {
            // Returns null when the row has no cell for the column or the column is not a string
            // column. The value is stored as cellValue as string, so a non-string value such as 5
            // stores null. Nothing is saved here; the caller must update the row.
            DataTableCellBase cell = row.ListDataCell.Where(c => c.ColumnId.Equals(column.Id)).FirstOrDefault();
            if (cell == null)
                return null;

            DataTableColumnString dtcs = column as DataTableColumnString;
            if (dtcs != null)
            {
                DataTableCellString dtce = cell as DataTableCellString;
                dtce.Value = cellValue as string;
                return dtce;
            }

            return null;
        }

        /// <summary>
        /// 
        ///     Add a code which will be translated late in one language for an application
        ///     
        /// </summary>
        public bool CreateTextCode(Application application, string code, out TextCode textCode)
        {
            // The code is not checked with CheckTextCodeSyntax here; the return value is whatever
            // SaveTextCode reports, and textCode is set either way.
            textCode = new TextCode();
            textCode.ApplicationId = application.Id;
            textCode.Code = code;
            return _prirevelReposit.BinMgr.SaveTextCode(application, textCode);
        }

        /// <summary>
        /// 
        ///     Create a code translated in one language for an application
        ///     
        /// </summary>
        public bool CreateTranslatedTextCode(Application application, LangTranslatedTextCode langTranslatedTextCode, TextCode textCode, string translatedText, out TranslatedTextCode translatedTextCode)
        {
            // The translation is saved, then added to the language's translation table, which is
            // updated; true is returned without looking at either call's outcome.
            translatedTextCode = new TranslatedTextCode();
            translatedTextCode.TextCodeId = textCode.Id;
            translatedTextCode.Text = translatedText;
            translatedTextCode.ApplicationId = application.Id;

            _prirevelReposit.BinMgr.SaveTranslatedTextCode(application, translatedTextCode);

            langTranslatedTextCode.AddTranslatedTextCode(translatedTextCode);
            _prirevelReposit.BinMgr.UpdateLangTranslatedTextCode(langTranslatedTextCode);

            return true;
        }
    }
}
