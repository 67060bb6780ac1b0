/*
 * View model for the run screen. It registers itself with LauncherCore so the core can ask it to
 * show a screen, show a dialog box or signal that execution ended. Each screen request becomes a
 * content VM assembled by three builders. Each dialog answer is written into the request and
 * handed back to the core.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Launcher.ViewModels
{
	public class UCRunApplicationVM : UCBaseVM
	{
		MoellonToolkit.CommonDlgs.Defs.ICommonDlg _commonDlg = null;
		LauncherCore _prirevelRunnerCore = null;
		ScreenVMBuilder _screenVMBuilder = null;
		ScreenChainVMBuilder _screenChainVMBuilder = null;
		StepVMBuilder _stepVMBuilder = null;

		UIContainerBaseVM _contentVM = null;

		/// <summary>
		/// Notifies only when the reference differs, so assigning the same screen again does not
		/// refresh the view.
		/// </summary>
		public UIContainerBaseVM ContentVM
		{
			get
			{
				return _contentVM;
			}

			set
			{
				if (_contentVM != value)
				{
					_contentVM = value;
					RaisePropertyChanged("ContentVM");
				}
			}
		}

		public Action ActionExecutionEnds = null;

		public UCRunApplicationVM(MoellonToolkit.CommonDlgs.Defs.ICommonDlg commonDlg,
															LauncherCore runnerCore,
															ScreenVMBuilder screenVMBuilder,
															ScreenChainVMBuilder screenChainVMBuilder,
															StepVMBuilder stepVMBuilder)
		{
			_commonDlg = commonDlg;
			_prirevelRunnerCore = runnerCore;
			_screenVMBuilder = screenVMBuilder;
			_screenChainVMBuilder = screenChainVMBuilder;
			_stepVMBuilder = stepVMBuilder;

			// Init actions
			_prirevelRunnerCore.ActionExecutionEnds = DoActionExecutionEnds;
			// Like ActionExecutionEnds, these assignments replace any callbacks the core already
			// held, so the core reports to the most recently constructed instance.
			_prirevelRunnerCore.ActionDisplayScreen = this.DoActionDisplayScreen;
			_prirevelRunnerCore.ActionDisplayDlgBox = this.DoActionDisplayDlgBox;

			Init();
		}

		public void DoActionExecutionEnds()
		{
			// Relay to main VM
			ActionExecutionEnds?.Invoke();
		}

		/// <summary>
		/// Clears the shown screen first, so the previous content is not left visible once the core
		/// starts.
		/// </summary>
		public void StartRun()
		{
			ContentVM = null;
			_prirevelRunnerCore.StartRun();
		}

		public void DoActionDisplayScreen(Application application, ExeScreen exeScreen)
		{
			// The screen chain and step areas are built first because CreateScreenVM takes them as
			// parts of the finished screen.
			UIContainerBaseVM screenChainVM = _screenChainVMBuilder.CreateScreenChainVM(exeScreen.ExeScreenChain);
			UIContainerBaseVM stepsVM = _stepVMBuilder.CreateStepsVM(application, exeScreen);

			ContentVM = _screenVMBuilder.CreateScreenVM(application, exeScreen, screenChainVM, stepsVM);
		}

		public void DoActionDisplayDlgBox(DialogBoxDesc dialogBoxDesc)
		{
			// Abort and pause requests get a yes/no question, answered YesOk or No. Fatal and
			// no-previous-screen errors get an OK box and Close. Both paths return the result
			// through DialogBoxExecuted; any other type throws.
			if (dialogBoxDesc.DialogBoxType == DialogBoxType.AbortRequestExeApplicationRev
				|| dialogBoxDesc.DialogBoxType == DialogBoxType.PauseRequestExeApplicationRev)
			{
				if (_commonDlg.ShowDlg(dialogBoxDesc.Title, dialogBoxDesc.Text, CommonDlgIcon.Question, CommonDlgButtons.YES_NO) == CommonDlgResult.YES)
				{
					dialogBoxDesc.Result = DialogBoxResult.YesOk;
				}
				else
					dialogBoxDesc.Result = DialogBoxResult.No;

				_prirevelRunnerCore.DialogBoxExecuted(dialogBoxDesc);
			}
			else if (dialogBoxDesc.DialogBoxType == DialogBoxType.InternalFatalError
				|| dialogBoxDesc.DialogBoxType == DialogBoxType.ErrorNoPreviousScreenExists)
			{
				_commonDlg.ShowDlg(dialogBoxDesc.Title, dialogBoxDesc.Text, CommonDlgIcon.Error, CommonDlgButtons.OK);
				dialogBoxDesc.Result = DialogBoxResult.Close;
				_prirevelRunnerCore.DialogBoxExecuted(dialogBoxDesc);
			}
			else
				throw new Exception("DialogBox type is not managed!");
		}

		#region Private

		private void Init()
		{
		}

		#endregion
	}
}
