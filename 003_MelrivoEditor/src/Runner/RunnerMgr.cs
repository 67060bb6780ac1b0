/*
 * Runs applications inside the editor. The constructor builds a LauncherCore over the repository
 * and initializes it, then chains the common, screen, step and screen-chain view model builders
 * and a UCRunApplicationVM on top of it. Three methods start a test run at step, screen or
 * application revision scope and return a context holding what they built. Each run resolves the
 * application's default language, registers the revision with RunnerCore and then starts it.
 * Several steps go through AppCtrlLocator.AppCtrl, so the locator must hold the controller, and
 * this RunnerMgr as its RunnerMgr, before any run.
 */
namespace Melrivo.Editor.Runner
{
  using Melrivo.DataModel;
  using Melrivo.Editor.Controllers;
  using Melrivo.Launcher.Core;
  using Melrivo.Launcher.ViewModels;
  using Melrivo.Reposit.Contract;
  using MoellonToolkit.CommonDlgs.Defs;
  using System;
  using System.Runtime.CompilerServices;

  public class RunnerMgr
  {
    private CommonVMBuilder _commonVMBuilder;
    private ScreenVMBuilder _screenVMBuilder;
    private ScreenChainVMBuilder _screenChainVMBuilder;
    private StepVMBuilder _stepVMBuilder;

    /// <summary>
    /// Public delegate field invoked when UCRunApplicationVM reports that execution has ended; if
    /// it is null, nobody is notified.
    /// </summary>
    public Action ActionExecutionEnds;

    public RunnerMgr(ICommonDlg commonDlg, IPrirevelReposit prirevelReposit)
    {
      RunnerCore = new LauncherCore(prirevelReposit);
      // Init runs before any builder receives RunnerCore, so the builders always get an
      // initialized core.
      RunnerCore.Init();
      ExecBuilder = new ExecBuilder(prirevelReposit);

      _commonVMBuilder = new CommonVMBuilder(RunnerCore);
      _screenVMBuilder = new ScreenVMBuilder(RunnerCore, _commonVMBuilder);
      _stepVMBuilder = new StepVMBuilder(RunnerCore, _commonVMBuilder);
      // The screen-chain builder starts with this class's empty handler, so button clicks do
      // nothing until an application revision run swaps in RunnerCore's handler.
      _screenChainVMBuilder = new ScreenChainVMBuilder(DoActionUIButtonIsFired, _commonVMBuilder);

      this.UCRunApplicationVM = new UCRunApplicationVM(commonDlg, RunnerCore, _screenVMBuilder, _screenChainVMBuilder, _stepVMBuilder);
      // The end of a run is routed through DoActionExecutionEnds, which then calls the
      // ActionExecutionEnds field.
      UCRunApplicationVM.ActionExecutionEnds = this.DoActionExecutionEnds;
    }

    public LauncherCore RunnerCore { get; private set; }

    public ExecBuilder ExecBuilder { get; private set; }
    public UCRunApplicationVM UCRunApplicationVM { get; private set; }
    public CommonVMBuilder UIVMBuilder { get { return _commonVMBuilder; } }
    public StepVMBuilder StepVMBuilder { get { return _stepVMBuilder; } }

    /// <summary>
    /// Builds a single step for preview: the step model is found by id, an exe revision and run
    /// epoch are built, and an exe screen is built under that epoch. The exe step is then built
    /// under the exe screen's id, and a step view model for the editor is made from it. Finally the
    /// revision is registered with RunnerCore and the screen is started in editor mode.
    /// </summary>
    public TestRunStepCtx CreateTestRunStepCtx(Application application, ApplicationRev applicationRev, Screen screen, Step step)
    {
      var testRunStepCtx = new TestRunStepCtx();
      testRunStepCtx.ApplicationRev = applicationRev;
      testRunStepCtx.Screen = screen;
      testRunStepCtx.Step = step;

      // Resets button handling to the empty handler, because an earlier application revision run
      // leaves RunnerCore's handler in place.
      _screenChainVMBuilder.ActionUIButtonIsFired = DoActionUIButtonIsFired;      

      testRunStepCtx.StepModel = AppCtrlLocator.AppCtrl.PrirevelReposit.ModelsMgr.FindStepModelById(step.StepModelId);

      ExeApplicationRev exeApplicationRev;
      ExeApplicationRevRunEpoch exeApplicationRevRunEpoch;
      var exeApplicationRevParams = new ExeApplicationRevParams();
      // The run name is the fixed text "ApplicationRevName"; it is not taken from the revision.
      exeApplicationRevParams.Name = "ApplicationRevName";

      LanguageCode languageCode;
      LangTranslatedTextCode langTranslatedTextCode;
      LoadLanguageObject(application, out languageCode, out langTranslatedTextCode);

      exeApplicationRevParams.SelectedLanguageCode = languageCode;
      exeApplicationRevParams.SelectedLangTranslatedTextCode = langTranslatedTextCode;

      // Only the run epoch is used below, as the parent of the exe screen; the exe revision output
      // is not read again in this method.
      ExecBuilder.BuildExeApplicationRev(application, testRunStepCtx.ApplicationRev, exeApplicationRevParams, out exeApplicationRev, out exeApplicationRevRunEpoch);

      var screenInAppRev = new ScreenInAppRev(applicationRev.Id, screen.Id, 0);
      // Unlike the screen run, this uses BuildExeScreen and passes the screen itself, and the step
      // content is built separately below.
      testRunStepCtx.ExeScreen = ExecBuilder.BuildExeScreen(exeApplicationRevRunEpoch, screenInAppRev, screen);

      testRunStepCtx.ExeStep = AppCtrlLocator.AppCtrl.RunnerMgr.ExecBuilder.BuildExeStepContent(testRunStepCtx.ExeScreen.Id, testRunStepCtx.Step, testRunStepCtx.StepModel);
      testRunStepCtx.UIContainerVM = AppCtrlLocator.AppCtrl.RunnerMgr.StepVMBuilder.CreateStepVM_Editor(application, testRunStepCtx.ExeStep);

      // The revision is registered with RunnerCore before StartExeScreen_Editor, and the same
      // parameters carry the selected language and translations.
      RunnerCore.SetApplicationRevToExecute(testRunStepCtx.ApplicationRev, exeApplicationRevParams);

      RunnerCore.StartExeScreen_Editor(testRunStepCtx.ExeScreen);
      return testRunStepCtx;
    }

    /// <summary>
    /// Builds a whole screen for preview: the exe screen and its content come from
    /// BuildExeScreenContent under a new run epoch. UCRunApplicationVM displays it, and its
    /// ContentVM, read after that call, becomes the context's container view model.
    /// </summary>
    public TestRunScreenCtx CreateTestRunScreenCtx(Application application, ApplicationRev applicationRev, Screen screen)
    {
      var testRunScreenCtx = new TestRunScreenCtx();
      testRunScreenCtx.ApplicationRev = applicationRev;
      testRunScreenCtx.Screen = screen;

      _screenChainVMBuilder.ActionUIButtonIsFired = DoActionUIButtonIsFired;

      ExeApplicationRev exeApplicationRev;
      ExeApplicationRevRunEpoch exeApplicationRevRunEpoch;
      var exeApplicationRevParams = new ExeApplicationRevParams();
      exeApplicationRevParams.Name = "ApplicationRevName";

      LanguageCode languageCode;
      LangTranslatedTextCode langTranslatedTextCode;
      LoadLanguageObject(application, out languageCode, out langTranslatedTextCode);

      exeApplicationRevParams.SelectedLanguageCode = languageCode;
      exeApplicationRevParams.SelectedLangTranslatedTextCode = langTranslatedTextCode;


      ExecBuilder.BuildExeApplicationRev(application, testRunScreenCtx.ApplicationRev, exeApplicationRevParams, out exeApplicationRev, out exeApplicationRevRunEpoch);

      var screenInAppRev = new ScreenInAppRev(applicationRev.Id, screen.Id, 0);
      testRunScreenCtx.ExeScreen = ExecBuilder.BuildExeScreenContent(exeApplicationRevRunEpoch, screenInAppRev);

      // The display goes through UCRunApplicationVM, so a screen run and an application run share
      // that one view model.
      AppCtrlLocator.AppCtrl.RunnerMgr.UCRunApplicationVM.DoActionDisplayScreen(application, testRunScreenCtx.ExeScreen);

      testRunScreenCtx.UIContainerVM = AppCtrlLocator.AppCtrl.RunnerMgr.UCRunApplicationVM.ContentVM;

      RunnerCore.SetApplicationRevToExecute(testRunScreenCtx.ApplicationRev, exeApplicationRevParams);

      RunnerCore.StartExeScreen_Editor(testRunScreenCtx.ExeScreen);

      return testRunScreenCtx;
    }

    /// <summary>
    /// Starts a full run of the revision. No exe objects are built here: the revision and its
    /// language parameters are registered, button clicks are routed to RunnerCore, and
    /// UCRunApplicationVM starts the run. That view model is returned as ContentVM, and
    /// UIContainerVM is left unset.
    /// </summary>
    public TestRunApplicationRevCtx CreateTestRunApplicationRevCtx(Application application, ApplicationRev applicationRev)
    {
      var testRunApplicationRevCtx = new TestRunApplicationRevCtx();
      testRunApplicationRevCtx.ApplicationRev = applicationRev;

      var exeApplicationRevParams = new ExeApplicationRevParams();
      exeApplicationRevParams.Name = "ApplicationRevName";

      LanguageCode languageCode;
      LangTranslatedTextCode langTranslatedTextCode;
      LoadLanguageObject(application, out languageCode, out langTranslatedTextCode);

      exeApplicationRevParams.SelectedLanguageCode = languageCode;
      exeApplicationRevParams.SelectedLangTranslatedTextCode = langTranslatedTextCode;

      RunnerCore.SetApplicationRevToExecute(applicationRev, exeApplicationRevParams);

      // From here on, button clicks are handled by RunnerCore, and later step or screen runs set
      // the empty handler back.
      _screenChainVMBuilder.ActionUIButtonIsFired = RunnerCore.DoActionUIButtonIsFired;

      UCRunApplicationVM.StartRun();
      testRunApplicationRevCtx.ContentVM = UCRunApplicationVM;

      return testRunApplicationRevCtx;
    }


    /// <summary>
    /// Only the step run needs cleanup: its ExeStep is removed from the repository's ExecResult.
    /// The screen and application overloads have empty bodies.
    /// </summary>
    public void Cleanup(TestRunStepCtx testRunStepCtx)
    {
      AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.RemoveExeStep(testRunStepCtx.ExeStep);
    }
    public void Cleanup(TestRunScreenCtx testRunScreenCtx)
    {      
    }

    public void Cleanup(TestRunApplicationRevCtx testRunApplicationRevCtx)
    {
    }

    /// <summary>
    /// The handler used during step and screen previews; its body is empty, so buttons fired there
    /// cause no action.
    /// </summary>
    private void DoActionUIButtonIsFired(ExeUIButton exeUIButton, LinkToModelBase cmd)
    {
    }

    private void DoActionExecutionEnds()
    {
      if (ActionExecutionEnds != null)
        ActionExecutionEnds();
    }


    /// <summary>
    /// Resolves the LanguageCode whose id is the application's default language id, then the
    /// translated text codes for that language. The result is true whether or not the application
    /// is multi-language, and the callers here do not use it.
    /// </summary>
    private bool LoadLanguageObject(Application application, out LanguageCode languageCode, out LangTranslatedTextCode langTranslatedTextCode)
    {
      languageCode = AppCtrlLocator.AppCtrl.PrirevelReposit.SettingsMgr.FindLanguageCodeById(application.I18nMgr.DefaultLanguageCodeId);
      langTranslatedTextCode = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(application, languageCode);

      if (application.I18nMgr.IsMultiLanguage)
      {
        return true;
      }
      else
      {
        return true;
      }
    }
  }
}
