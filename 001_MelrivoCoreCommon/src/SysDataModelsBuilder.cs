/*
 * Seeds the repository's ModelsMgr with built-in templates: one screen layout, four navigation-bar
 * models and two step layouts. Build calls each creator in turn. Each creator first looks up its
 * model by the enum value's ToString() name and returns if it finds one, so Build can run again
 * without saving duplicates. Otherwise it builds a fresh graph of UI panels and placement records
 * and saves it. Placements refer to panels only through Name strings, so a PanelName must equal
 * the Name of a panel in the same model.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Core.Common
{
    public class SysDataModelsBuilder
    {
        private IPrirevelReposit _prirevelReposit;

        public SysDataModelsBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        /// The creators share no state, but an exception thrown in one skips every creator after
        /// it.
        /// </summary>
        public void Build()
        {
            this.CreateBuiltIn_ScreenModel_Standard();
            this.CreateBuiltIn_ScreenChainModel_NextAbort();
            this.CreateBuiltIn_ScreenChainModel_NextPauseAbort();
            this.CreateBuiltIn_ScreenChainModel_PrevEnd();
            this.CreateBuiltIn_ScreenChainModel_PrevNextAbort();
            this.CreateBuiltIn_StepModel_Default();
            this.CreateBuiltIn_StepModel_2Col_Left_SmallRight();
        }

        private void CreateBuiltIn_ScreenModel_Standard()
        {
            // Skip when a screen template named "BuiltIn_Standard" is already stored.
            if (!(null == _prirevelReposit.ModelsMgr.FindScreenModelByName(ScreenModelType.BuiltIn_Standard.ToString())))
                return;
            // This name is the key the lookup above searches for, so it must stay equal to the
            // same ToString() value.
            ScreenModel standardscreenmodel = new ScreenModel();
            standardscreenmodel.Name = ScreenModelType.BuiltIn_Standard.ToString();
            standardscreenmodel.SetIsBuiltIn();
            // The dock panel root gets five stack panels, one per region, though only Center and
            // Bottom receive placements below.
            UIDockPanel root = new UIDockPanel();
            standardscreenmodel.UIContainer = root;
            standardscreenmodel.UIContainer.Name = "Root";
            // Center stacks its children vertically, stretched across the width and held at the
            // top.
            UIStackPanel center = new UIStackPanel
            {
                Name = "Center",
                Orientation = UIOrientation.Vertical,
                HorAlignement = UIHorAlignement.Stretch,
                VertAlignement = UIVertAlignement.Top
            };
            root.UIComponentCenter = center;
            // Bottom, Top, Left and Right set only Name and Orientation, which leaves their
            // alignment at the stack panel defaults.
            UIStackPanel bottom = new UIStackPanel()
            {
                Name = "Bottom",
                Orientation = UIOrientation.Horizontal
            };
            root.UIComponentBottom = bottom;
            UIStackPanel top = new UIStackPanel()
            {
                Name = "Top",
                Orientation = UIOrientation.Horizontal
            };
            root.UIComponentTop = top;
            UIStackPanel left = new UIStackPanel()
            {
                Name = "Left",
                Orientation = UIOrientation.Horizontal
            };
            root.UIComponentLeft = left;
            UIStackPanel right = new UIStackPanel()
            {
                Name = "Right",
                Orientation = UIOrientation.Horizontal
            };
            root.UIComponentRight = right;
            // Steps are placed in the panel whose Name is Center, matching the panel created
            // above.
            standardscreenmodel.PlaceSteps = new ScreenItemPlace();
            standardscreenmodel.PlaceSteps.ScreenItemType = ScreenItemType.Steps;
            standardscreenmodel.PlaceSteps.PanelName = "Center";
            // The navigation bar goes into the Bottom panel in the same way.
            standardscreenmodel.PlaceScreenChain = new ScreenItemPlace();
            standardscreenmodel.PlaceScreenChain.ScreenItemType = ScreenItemType.ScreenChain;
            standardscreenmodel.PlaceScreenChain.PanelName = "Bottom";
            // The model is saved only once the whole graph, with both places, has been built.
            _prirevelReposit.ModelsMgr.SaveScreenModel(standardscreenmodel);
        }

        private void CreateBuiltIn_ScreenChainModel_NextAbort()
        {
            // Skip when a navigation bar named "BuiltIn_NextAbort" is already stored.
            if (!(null == _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_NextAbort.ToString())))
                return;
            // Next is added before Abort, so it comes first in ListScreenChainCmdModel.
            ScreenChainModel model = new ScreenChainModel();

            ScreenChainCmdModel cmdModel = new ScreenChainCmdModel();
            model.SetIsBuiltIn();
            model.Name = ScreenChainModelType.BuiltIn_NextAbort.ToString();
            cmdModel.ScreenChainCmdType = ScreenChainCmdType.Next;
            cmdModel.TextCode = ">";
            model.ListScreenChainCmdModel.Add(cmdModel);

            ScreenChainCmdModel cmdModelAbort = new ScreenChainCmdModel();
            cmdModelAbort.ScreenChainCmdType = ScreenChainCmdType.Abort;
            cmdModelAbort.TextCode = "Abort";
            model.ListScreenChainCmdModel.Add(cmdModelAbort);

            UIStackPanel uiContainer = new UIStackPanel();
            uiContainer.Orientation = UIOrientation.Horizontal;
            uiContainer.HorAlignement = UIHorAlignement.Right;
            model.UIContainer = uiContainer;
            _prirevelReposit.ModelsMgr.SaveScreenChainModel(model);
        }

        private void CreateBuiltIn_ScreenChainModel_NextPauseAbort()
        {
            // Same pattern as the Next/Abort bar, with Pause added between Next and Abort.
            if (!(null == _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_NextPauseAbort.ToString())))
                return;
            ScreenChainModel model = new ScreenChainModel();

            ScreenChainCmdModel cmdModel = new ScreenChainCmdModel();
            model.SetIsBuiltIn();
            model.Name = ScreenChainModelType.BuiltIn_NextPauseAbort.ToString();
            cmdModel.ScreenChainCmdType = ScreenChainCmdType.Next;
            cmdModel.TextCode = ">";
            model.ListScreenChainCmdModel.Add(cmdModel);

            ScreenChainCmdModel cmdModelPause = new ScreenChainCmdModel();
            cmdModelPause.ScreenChainCmdType = ScreenChainCmdType.Pause;
            cmdModelPause.TextCode = "Pause";
            model.ListScreenChainCmdModel.Add(cmdModelPause);

            ScreenChainCmdModel cmdModelAbort = new ScreenChainCmdModel();
            cmdModelAbort.ScreenChainCmdType = ScreenChainCmdType.Abort;
            cmdModelAbort.TextCode = "Abort";
            model.ListScreenChainCmdModel.Add(cmdModelAbort);

            UIStackPanel uiContainer = new UIStackPanel();
            uiContainer.Orientation = UIOrientation.Horizontal;
            uiContainer.HorAlignement = UIHorAlignement.Right;
            model.UIContainer = uiContainer;
            _prirevelReposit.ModelsMgr.SaveScreenChainModel(model);
        }

        private void CreateBuiltIn_ScreenChainModel_PrevEnd()
        {
            // Prev and End with no Next: this bar meets the consistency rules for a last screen,
            // which reject Next and require End or Goto.
            if (!(null == _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_PrevEnd.ToString())))
                return;
            ScreenChainModel model = new ScreenChainModel();

            ScreenChainCmdModel cmdModel = new ScreenChainCmdModel();
            model.SetIsBuiltIn();
            model.Name = ScreenChainModelType.BuiltIn_PrevEnd.ToString();
            cmdModel.ScreenChainCmdType = ScreenChainCmdType.Prev;
            cmdModel.TextCode = "<";
            model.ListScreenChainCmdModel.Add(cmdModel);

            ScreenChainCmdModel cmdModelEnd = new ScreenChainCmdModel();
            cmdModelEnd.ScreenChainCmdType = ScreenChainCmdType.End;
            cmdModelEnd.TextCode = "End";
            model.ListScreenChainCmdModel.Add(cmdModelEnd);

            UIStackPanel uiContainer = new UIStackPanel();
            uiContainer.Orientation = UIOrientation.Horizontal;
            uiContainer.HorAlignement = UIHorAlignement.Right;
            model.UIContainer = uiContainer;
            _prirevelReposit.ModelsMgr.SaveScreenChainModel(model);
        }

        private void CreateBuiltIn_ScreenChainModel_PrevNextAbort()
        {
            // Prev, Next and Abort fit a screen between the first and the last; on a first screen
            // its Prev command would be flagged by the consistency check.
            if (!(null == _prirevelReposit.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_PrevNextAbort.ToString())))
                return;
            ScreenChainModel model = new ScreenChainModel();

            ScreenChainCmdModel cmdModel = new ScreenChainCmdModel();
            model.SetIsBuiltIn();
            model.Name = ScreenChainModelType.BuiltIn_PrevNextAbort.ToString();
            cmdModel.ScreenChainCmdType = ScreenChainCmdType.Prev;
            cmdModel.TextCode = "<";
            model.ListScreenChainCmdModel.Add(cmdModel);

            ScreenChainCmdModel cmdModelNext = new ScreenChainCmdModel();
            cmdModelNext.ScreenChainCmdType = ScreenChainCmdType.Next;
            cmdModelNext.TextCode = ">";
            model.ListScreenChainCmdModel.Add(cmdModelNext);

            ScreenChainCmdModel cmdModelAbort = new ScreenChainCmdModel();
            cmdModelAbort.ScreenChainCmdType = ScreenChainCmdType.Abort;
            cmdModelAbort.TextCode = "Abort";
            model.ListScreenChainCmdModel.Add(cmdModelAbort);

            UIStackPanel uiContainer = new UIStackPanel();
            uiContainer.Orientation = UIOrientation.Horizontal;
            uiContainer.HorAlignement = UIHorAlignement.Right;
            model.UIContainer = uiContainer;
            _prirevelReposit.ModelsMgr.SaveScreenChainModel(model);
        }

        private void CreateBuiltIn_StepModel_Default()
        {
            // The default step layout is one vertical stack panel named Root, aligned right, with
            // a single place pointing at Root.
            if (!(null == _prirevelReposit.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_Default.ToString())))
                return;
            StepModel stepmodel = new StepModel();
            stepmodel.Name = StepModelType.BuiltIn_Default.ToString();
            UIStackPanel container = new UIStackPanel();
            container.Name = "Root";
            container.Orientation = UIOrientation.Vertical;
            container.HorAlignement = UIHorAlignement.Right;
            stepmodel.UIContainer = container;
            // A place records only a panel name; Root matches the container's Name set above.
            StepItemPlace place = new StepItemPlace();
            place.PanelName = "Root";
            stepmodel.AddStepItemPlace(place);
            _prirevelReposit.ModelsMgr.SaveStepModel(stepmodel);
        }

        private void CreateBuiltIn_StepModel_2Col_Left_SmallRight()
        {
            // Step layouts are looked up with FindStepModelByName, the step counterpart of the
            // screen and bar lookups.
            if (!(null == _prirevelReposit.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_2Col_Left_SmallRight.ToString())))
                return;
            StepModel stepmodel = new StepModel();
            stepmodel.Name = StepModelType.BuiltIn_2Col_Left_SmallRight.ToString();
            // The grid root holds two stack panels, Left and Right, both horizontal and left
            // aligned.
            UIGrid2Col1Line container = new UIGrid2Col1Line();
            container.Name = "Root";
            stepmodel.UIContainer = container;
            UIStackPanel left = new UIStackPanel
            {
                Name = "Left",
                Orientation = UIOrientation.Horizontal,
                HorAlignement = UIHorAlignement.Left
            };
            container.UIComponentLeft = left;
            UIStackPanel right = new UIStackPanel
            {
                Name = "Right",
                Orientation = UIOrientation.Horizontal,
                HorAlignement = UIHorAlignement.Left
            };
            container.UIComponentRight = right;
            // Two places are added, Left then Right, and each points at the panel of the same
            // name, so this layout offers one place per panel.
            StepItemPlace placeleft = new StepItemPlace();
            placeleft.PanelName = "Left";
            stepmodel.AddStepItemPlace(placeleft);
            StepItemPlace placeright = new StepItemPlace();
            placeright.PanelName = "Right";
            stepmodel.AddStepItemPlace(placeright);
            _prirevelReposit.ModelsMgr.SaveStepModel(stepmodel);
        }

    }
}
