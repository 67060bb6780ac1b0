/*
 * Runs an application revision as a test inside a dialog and closes the dialog when the run's
 * action execution ends. Init asks the runner manager for a test-run context and exposes that
 * context's content view model to the view. DoCloseView is the view's hook for closing itself.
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
   public class DlgTestRunApplicationRevVM:ViewModelBase
   {
      private ICommand                    _closeCmd;


      private Application                 _application;
      private ApplicationRev              _applicationRev;

      private TestRunApplicationRevCtx    _testRunApplicationRevCtx;

      /// <summary>
      /// Stays Cancel until DoClose runs, whether DoClose is triggered by CloseCmd or by the end of
      /// the run.
      /// </summary>
      private CommonDlgResult             _dlgResult = CommonDlgResult.Cancel;

      public  Action                      DoCloseView;


      public DlgTestRunApplicationRevVM(Application application, ApplicationRev applicationRev)
      {
         _application                     = application;
         _applicationRev                  = applicationRev;

         Init();
      }


      public CommonDlgResult                 DlgResult     { get { return _dlgResult; } }
      public UCBaseVM                        ContentVM     { get; private set; }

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
      /// Cleanup runs before the result is set to OK. The view is closed only if it has set
      /// DoCloseView.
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
         _testRunApplicationRevCtx        = AppCtrlLocator.AppCtrl.RunnerMgr.CreateTestRunApplicationRevCtx(_application, _applicationRev);


         // Assigned with = rather than +=, so the runner calls this dialog's handler when action
         // execution ends.
         AppCtrlLocator.AppCtrl.RunnerMgr.ActionExecutionEnds = DoActionExecutionEnds;

         ContentVM                        = _testRunApplicationRevCtx.ContentVM;
      }




      private void Cleanup()
      {
      }


      private void DoActionExecutionEnds()
      {
         DoClose();
      }


   }
}
