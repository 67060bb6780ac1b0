/*
 * Runs a single step of a screen as a test inside a dialog. It takes the application, revision,
 * screen and step, and Init gets a step test-run context from the runner manager. The dialog shows
 * that context's UI container, and the close command hands the context back to the runner manager
 * for cleanup before closing the view.
 */
using System;
using System.Windows.Input;
using MoellonToolkit.MVVMBase;
using MoellonToolkit.CommonDlgs.Defs;

using Melrivo.Launcher.ViewModels;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Runner;
using Melrivo.DataModel;


namespace Melrivo.Editor.ViewModels
{
   public class DlgTestRunStepVM:ViewModelBase
   {
      private ICommand                    _closeCmd;


      private Application                 _application;
      private ApplicationRev              _applicationRev;
      private Screen                      _screen;
      private Step                        _step;

      private TestRunStepCtx              _testRunStepCtx;

      /// <summary>
      /// Stays Cancel until DoClose runs; that is the only place that sets OK.
      /// </summary>
      private CommonDlgResult             _dlgResult = CommonDlgResult.Cancel;

      public  Action                      DoCloseView;


      public DlgTestRunStepVM(Application application, ApplicationRev applicationRev, Screen screen, Step step)
      {
         _application                     = application;
         _applicationRev                  = applicationRev;
         _screen                          = screen;
         _step                            = step;

         Init();
      }


      public CommonDlgResult                 DlgResult        { get { return _dlgResult; } }
      public UIContainerBaseVM               UIContainerVM    { get; private set; }

      public ICommand                        CloseCmd
      {
         get { return _closeCmd ?? (_closeCmd = new RelayCommand(param => DoClose(), param => CanDoClose())); }
      }

      #region UI Event Handlers

      private bool CanDoClose()
      {
         return true;
      }


      /// <summary>
      /// The order is: release the run context, mark the result OK, then ask the view to close if
      /// it has set DoCloseView.
      /// </summary>
      private void DoClose()
      {
         Cleanup();
         _dlgResult                       = CommonDlgResult.OK;
         DoCloseView?.Invoke();
      }

      #endregion



      private void Init()
      {
         _testRunStepCtx               = AppCtrlLocator.AppCtrl.RunnerMgr.CreateTestRunStepCtx(_application, _applicationRev, _screen, _step);
         UIContainerVM                 = _testRunStepCtx.UIContainerVM;
      }




      private void Cleanup()
      {
         AppCtrlLocator.AppCtrl.RunnerMgr.Cleanup(_testRunStepCtx);
      }





   }
}
