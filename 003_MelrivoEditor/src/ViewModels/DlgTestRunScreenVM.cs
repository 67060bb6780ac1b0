/*
 * Runs a single screen of an application revision as a test inside a dialog. Init gets a test-run
 * context for the screen from the runner manager and exposes its UI container view model. Closing
 * hands the same context back to the runner manager for cleanup.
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
   public class DlgTestRunScreenVM:ViewModelBase
   {
      private ICommand                    _closeCmd;


      private Application                 _application;
      private ApplicationRev              _applicationRev;
      private Screen                      _screen;
      private TestRunScreenCtx            _testRunScreenCtx;

      /// <summary>
      /// Stays Cancel until the user closes through CloseCmd, which sets OK.
      /// </summary>
      private CommonDlgResult             _dlgResult = CommonDlgResult.Cancel;

      public  Action                      DoCloseView;


      public DlgTestRunScreenVM(Application application, ApplicationRev applicationRev, Screen screen)
      {
         _application                     = application;
         _applicationRev                  = applicationRev;
         _screen                          = screen;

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
      /// The run context is cleaned up before the result becomes OK. After that the view, if it has
      /// set DoCloseView, is asked to close.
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
         // The context holds the container view model, so the context is created before
         // UIContainerVM is read from it.
         _testRunScreenCtx                = AppCtrlLocator.AppCtrl.RunnerMgr.CreateTestRunScreenCtx(_application, _applicationRev, _screen);
         UIContainerVM                    = _testRunScreenCtx.UIContainerVM;
      }




      private void Cleanup()
      {
         AppCtrlLocator.AppCtrl.RunnerMgr.Cleanup(_testRunScreenCtx);
      }





   }
}
