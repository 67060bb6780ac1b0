/*
 * Drives the run of an application revision as a chain of run stages. Public entry points
 * (StartRun, the UI event handlers, DialogBoxExecuted and the emergency abort) each build a stage
 * context and pass it to ExecAllNextRunStage, which dispatches one stage after another until a
 * stage yields NoMoreStageForNow or StopRun. Each handler does its work through ExecMgr,
 * ExecBuilder and the repository, then returns the next stage. The run state lives in fields
 * shared by all handlers, so a target must be set before StartRun. The three Action callbacks are
 * invoked without null checks and must be assigned before a run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Melrivo.DataModel;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;

namespace Melrivo.Launcher.Core
{
	public class LauncherCore
	{

		#region Members
		private static Logger logger = LogManager.GetCurrentClassLogger();
		private IPrirevelReposit _prirevelReposit;  //Repository object
		private BuilderHelper _builderHelper;
		private MediaResxProvider _mainResxProvider;
		private ExecBuilder _execBuilder;
		/// <summary>
		/// Screens of the current application revision, filled when a run starts or resumes;
		/// screens are picked from it by Order or by Id.
		/// </summary>
		private List<ScreenInAppRev> _currlistScreenInAppRev;

		/// <summary>
		/// Set by SetApplicationRevToExecute or SetExeApplicationRevToResume; while it is NotSet,
		/// StartRun ends in an InternalError with RunTargetNotSet.
		/// </summary>
		private RunTarget _runTarget = RunTarget.NotSet;
		private Application _currApplication = null;
		private ApplicationRev _currApplicationRev = null;
		private ExeApplicationRev _currExeApplicationRev = null;
		private ExeApplicationRevParams _currExeApplicationRevParams = null; //Used to RunApplicationRev
		/// <summary>
		/// Screen currently selected; DoSelectNextScreen adds one to its Order to find the next
		/// screen, so it must be set before a Next command arrives.
		/// </summary>
		private ScreenInAppRev _currScreenInAppRev = null;
		/// <summary>
		/// Last stage dispatched, exposed through CurrRunStage; put back to Ready when a run stops
		/// or ends.
		/// </summary>
		private RunStage _currRunStage = RunStage.Ready;

        /// <summary>
        /// Holds the current run epoch and exe revision (read back through CurrExeRunEpoch and
        /// CurrExeApplicationRev) and is told of each start, end and UI action.
        /// </summary>
        private ExecMgr _execMgr;
		private ExecResultExporter _execResultExporter;
		#endregion Members



		#region Actions
		/// <summary>
		/// Invoked by ProcessStopRun after the stage is reset to Ready.
		/// </summary>
		public Action ActionExecutionEnds;
		/// <summary>
		/// Invoked by DoDisplayScreen with the built ExeScreen, after it has been started in
		/// ExecMgr.
		/// </summary>
		public Action<Application, ExeScreen> ActionDisplayScreen;
		/// <summary>
		/// Shows a dialog; for abort, pause, fatal-error and no-previous-screen dialogs the answer
		/// is expected back through DialogBoxExecuted, which runs the matching stages.
		/// </summary>
		public Action<DialogBoxDesc> ActionDisplayDlgBox;
		#endregion Actions

		/// <summary>
		/// Every helper is built on the same repository passed in here, so they read and write the
		/// same data.
		/// </summary>
		public LauncherCore(IPrirevelReposit prirevelReposit)
		{
			_prirevelReposit = prirevelReposit;
			_builderHelper = new BuilderHelper(prirevelReposit);
			_mainResxProvider = new MediaResxProvider(prirevelReposit);
			_execBuilder = new ExecBuilder(prirevelReposit);
			_execMgr = new ExecMgr(prirevelReposit);
			_execResultExporter = new ExecResultExporter(prirevelReposit);

		}
		#region Properties
		public IPrirevelReposit PrirevelReposit { get { return _prirevelReposit; } }
		public MediaResxProvider MainResxProvider { get { return _mainResxProvider; } }
		public RunStage CurrRunStage { get { return _currRunStage; } }
		public ExecResultExporter ExecResultExporter { get { return _execResultExporter; } }
		#endregion Properties

		#region Public methods

		#region Initialization(Init...)
		/// <summary>
		/// Points the text provider at the default application language; any exception is swallowed
		/// and reported as false, so callers must check the result.
		/// </summary>
		public bool Init()
		{
			try
			{
				LanguageCode languageCode = _prirevelReposit.SettingsMgr.FindLanguageCodeByCode(DataModelDef.DefAppLanguageCode);
				_mainResxProvider.SetCurrentLanguageCode(languageCode);
				return true;
			}
			catch { return false; }
		}

		#endregion Initialization(Init...)


		/// <summary>
		/// Starts a screen directly in ExecMgr, outside the stage chain: no run field changes and
		/// ActionDisplayScreen is not called.
		/// </summary>
		public void StartExeScreen_Editor(ExeScreen exeScreen)
		{
			logger.Info("Start ExeScreen from the Editor, id=" + exeScreen.Id);
			_execMgr.StartExeScreen(exeScreen);
		}

		/// <summary>
		/// Only a LinkToExeScreenChainCmd starts stages; any other link type leaves the run
		/// untouched.
		/// </summary>
		public void DoActionUIButtonIsFired(ExeUIButton exeUIButton, LinkToModelBase cmd)
		{

			if (cmd is LinkToExeScreenChainCmd)
			{
				ExecAllNextRunStage(new RunStageCtxLinkToExeScreenChainCmd((LinkToExeScreenChainCmd)cmd));
			}
		}
		/// <summary>
		/// Like the combo box and text box handlers below, acts only on a link to an ExeStep,
		/// wrapping the step, the control and the new state in a stage context.
		/// </summary>
		public void DoActionUIRadioButtonIsChecked(ExeUIRadioButton exeUIRadioButton, LinkToModelBase linkToModel, bool isChecked)
		{
			if (linkToModel is LinkToExeStep linkToExeStep)
			{
				ExecAllNextRunStage(new RunStageCtxRadioButton_Checked(linkToExeStep.ExeStep, exeUIRadioButton, isChecked));

			}
		}
		public void DoActionUIComboBoxItemSelected(ExeUIComboBox exeUIComboBox, ExeDataTableRow exeRow, LinkToModelBase linkToModel)
		{
			if (linkToModel is LinkToExeStep linkToExeStep)
			{
				ExecAllNextRunStage(new RunStageCtxComboBox_ItemSelected(linkToExeStep.ExeStep, exeUIComboBox, exeRow));
			}

		}
		public void DoActionUITextBoxInput(ExeUITextBox exeUITextBox, LinkToModelBase linkToModel, string text)
		{
			if (linkToModel is LinkToExeStep linkToExeStep)
			{
				ExecAllNextRunStage(new RunStageCtxTextBox_TextChanged(linkToExeStep.ExeStep, exeUITextBox, text));
			}
		}
		/// <summary>
		/// Skips the confirmation dialog that DoAbortProcess would show and goes straight to the
		/// confirmed abort, which ends in StopRun.
		/// </summary>
		public void DoActionEmergencyAbort()
		{
			ExecAllNextRunStage(new RunStageCtx(RunStage.AbortProcessConfirmed));
		}

		#region RunApplicationRev
		/// <summary>
		/// Prepares a fresh run and clears the fields of any earlier run, so no old application,
		/// exe revision or screen list carries into it; call before StartRun.
		/// </summary>
		public void SetApplicationRevToExecute(ApplicationRev applicationRev, ExeApplicationRevParams exeParams)
		{
			_runTarget = RunTarget.RunApplicationRev;
			_currApplicationRev = applicationRev;
			_currExeApplicationRevParams = exeParams;

			_currApplication = null;
			_currExeApplicationRev = null;
			_currlistScreenInAppRev = null;
			_currScreenInAppRev = null;
		}

		/// <summary>
		/// Prepares to resume an existing exe revision; its application revision is looked up
		/// later, in DoStartResumeExeApplicationRev.
		/// </summary>
		public void SetExeApplicationRevToResume(ExeApplicationRev exeApplicationRev, ExeApplicationRevParams exeParams)
		{
			_runTarget = RunTarget.ResumeExeApplicationRev;
			_currExeApplicationRev = exeApplicationRev;
			_currExeApplicationRevParams = exeParams;

			_currApplication = null;
			_currApplicationRev = null;
			_currlistScreenInAppRev = null;
			_currScreenInAppRev = null;
		}



		/// <summary>
		/// Runs the stages synchronously; for a fresh run they go
		/// SetApplicationToExecuteAndStartRun, StartExeApplicationRev, SelectFirstScreen, then the
		/// screen display, which yields NoMoreStageForNow and returns control until the next UI
		/// event.
		/// </summary>
		public void StartRun()
		{
			logger.Info("Start Run");
			ExecAllNextRunStage(new RunStageCtx(RunStage.SetApplicationToExecuteAndStartRun));
		}

		/// <summary>
		/// Maps the dialog type and answer to the next stage; a dialog type not listed here throws.
		/// </summary>
		public void DialogBoxExecuted(DialogBoxDesc dialogBoxDesc)
		{
			if (dialogBoxDesc.DialogBoxType.Equals(DialogBoxType.AbortRequestExeApplicationRev))
			{
				// Any answer other than YesOk cancels the abort.
				if (dialogBoxDesc.Result.Equals(DialogBoxResult.YesOk))
				{
					ExecAllNextRunStage(new RunStageCtx(RunStage.AbortProcessConfirmed));
				}
				else ExecAllNextRunStage(new RunStageCtx(RunStage.AbortProcessCancelled));
			}
			else 
				if  (dialogBoxDesc.DialogBoxType.Equals(DialogBoxType.PauseRequestExeApplicationRev))
			{
				if (dialogBoxDesc.Result.Equals(DialogBoxResult.YesOk))
				{
					ExecAllNextRunStage(new RunStageCtx(RunStage.PauseProcessConfirmed));
				}
				else ExecAllNextRunStage(new RunStageCtx(RunStage.PauseProcessCancelled));
			}
			else 
				if (dialogBoxDesc.DialogBoxType.Equals(DialogBoxType.InternalFatalError))
			{
					// The fatal error has already been shown; StopRun resets to Ready and calls
					// ActionExecutionEnds.
					ExecAllNextRunStage(new RunStageCtx(RunStage.StopRun));
			}
			else 
				if (dialogBoxDesc.DialogBoxType.Equals(DialogBoxType.ErrorNoPreviousScreenExists))
			{
					ExecAllNextRunStage(new RunStageCtx(RunStage.NoMoreStageForNow));
			}
			else
			throw new Exception("RunnerCore.Dialog box result not managed!");
		}

		/// <summary>
		/// Removes every run epoch listed on the exe revision before the revision itself; the
		/// result reflects only the removal of the revision.
		/// </summary>
		public bool DeleteExeApplicationRev(ExeApplicationRev exeApplicationRev)
		{
			//Suppression des objet liés
			foreach (String rdId in exeApplicationRev.ListExeRunEpochId)
			{
				ExeApplicationRevRunEpoch exeRunEpoch = _prirevelReposit.ExecResult.FindExeRunEpochById(rdId);
				_prirevelReposit.ExecResult.RemoveExeApplicationRevRunEpoch(exeRunEpoch);
			}
			return _prirevelReposit.ExecResult.RemoveExeApplicationRev(exeApplicationRev);
		}
		#endregion RunApplicationRev
		#endregion Public methods


		#region Private methods

		/// <summary>
		/// Runs stages until one reports that nothing more is to be done; over RunnerExecStepCountMax
		/// stages in one call counts as a loop and throws.
		/// </summary>
		private void ExecAllNextRunStage(RunStageCtxBase runStageCtx)
		{
			bool fOn = true;
			int iCounter = 0;
			while (fOn)
			{
				iCounter++;
				RunStageCtxBase runStageCtxNext;
				// Returns false for StopRun and NoMoreStageForNow, which ends the loop.
				fOn = ExecNextRunStage(runStageCtx, out runStageCtxNext);
				runStageCtx = runStageCtxNext;
				// The check comes after the stage has run, so the stage that passes the maximum
				// has already taken effect when the exception is thrown; earlier stages are not
				// undone.
				if (iCounter > DataModelDef.RunnerExecStepCountMax)
				{
					logger.Error("Execution step count overflow!, max value is reached=" + DataModelDef.RunnerExecStepCountMax);
					throw new Exception("Internal error during the execution!");
				}
			}
		}
		/// <summary>
		/// Execute the next step in the execution
		/// </summary>
		/// <param name="runStageCtx"></param>
		/// <returns>false, if not other step required</returns>
		private bool ExecNextRunStage(RunStageCtxBase runStageCtx, out RunStageCtxBase runStageCtxNext)
		{
			// Recorded before dispatch so callers can read the stage being run. A dialog answered
			// inside its handler may already have stopped the run (Ready): the NoMoreStageForNow
			// that the handler returns then leaves it at rest.
			if (runStageCtx.Stage != RunStage.NoMoreStageForNow || _currRunStage != RunStage.Ready)
				_currRunStage = runStageCtx.Stage;
			runStageCtxNext = null;
			// Handlers that show a screen or a dialog return NoMoreStageForNow, so the chain halts
			// until a UI event or a dialog answer calls in again.
			switch (runStageCtx.Stage)
			{
				case RunStage.SetApplicationToExecuteAndStartRun:
					runStageCtxNext = DoSetApplicationToExecuteAndStartRun();
					break;
				case RunStage.StartExeApplicationRev:
					runStageCtxNext = DoStartExeApplicationRev();
					break;
				case RunStage.StartResumeExeApplicationRev:
					runStageCtxNext = DoStartResumeExeApplicationRev();
					break;
				case RunStage.SelectFirstScreen:
					runStageCtxNext = DoSelectFirstScreen();
					break;
				case RunStage.SelectNextScreen:
					runStageCtxNext = DoSelectNextScreen();
					break;
				case RunStage.SelectPrevScreen:
					runStageCtxNext = DoSelectPrevScreen();
					break;
				case RunStage.DisplayScreen:
					runStageCtxNext = DoDisplayScreen(runStageCtx);
					break;
				case RunStage.ScreenChainCmdFired:
					runStageCtxNext = DoScreenChainCmdFired(runStageCtx);
					break;
				case RunStage.EndsExeApplicationRev:
					runStageCtxNext = DoEndsExeApplicationRev();
					break;
				case RunStage.AbortProcess:
					runStageCtxNext = DoAbortProcess();
					break;
				case RunStage.AbortProcessConfirmed:
					runStageCtxNext = DoAbortProcessConfirmed();
					break;
				case RunStage.AbortProcessCancelled:
					runStageCtxNext = DoAbortProcessCancelled();
					break;
				case RunStage.PauseProcess:
					runStageCtxNext = DoPauseProcess();
					break;
				case RunStage.PauseProcessConfirmed:
					runStageCtxNext = DoPauseProcessConfirmed();
					break;
				case RunStage.PauseProcessCancelled:
					runStageCtxNext = DoPauseProcessCancelled();
					break;
				case RunStage.EndProcess:
					runStageCtxNext = DoEndProcess();
					break;
				// Besides NoMoreStageForNow, this is the only case that ends the loop, after
				// resetting to Ready and calling ActionExecutionEnds.
				case RunStage.StopRun:
					ProcessStopRun();
					return false;
				case RunStage.InternalError:
					runStageCtxNext = ProcessInternalError(runStageCtx);
					break;
				// A Ready stage turns into StopRun; DoEndProcess returns Ready, so an End command
				// goes Ready, then StopRun, then ActionExecutionEnds.
				case RunStage.Ready:
					runStageCtxNext = ProcessUndefinedAction();
					break;
				case RunStage.NoMoreStageForNow:
					return false;
				case RunStage.ComboBox_ItemSelected:
					runStageCtxNext =  ProcessComboBoxItemSelected(runStageCtx);
					break;
				case RunStage.TextBox_TextChanged:
					runStageCtxNext = ProcessTextBoxTextChanged(runStageCtx);
					break;
				case RunStage.RadioButton_Checked:
					runStageCtxNext = ProcessRadioButtonChecked(runStageCtx);
					break;

			}
			return true;




		}
        #region DoSomething
		/// <summary>
		/// Checks that the chosen target has its object, loads the Application by that object's
		/// ApplicationId, and routes to a fresh start or a resume; a missing object or an unset
		/// target becomes an InternalError stage, which shows a fatal dialog.
		/// </summary>
		private RunStageCtx DoSetApplicationToExecuteAndStartRun()
		{
			if (_runTarget.Equals(RunTarget.RunApplicationRev))
			{
				ErrorRunner error;
				//Some controls
				if (_currApplicationRev is null)
				{
					error = new ErrorRunner(LauncherCoreDef.ErrorCore.ApplicationRevExpected.ToString());
					return new RunStageCtx(RunStage.InternalError, error);
				}

				//the Application is read from ApplicationRev
				_currApplication = _prirevelReposit.BinMgr.FindApplicationById(_currApplicationRev.ApplicationId);
				return new RunStageCtx(RunStage.StartExeApplicationRev);
			}
			else if (_runTarget.Equals(RunTarget.ResumeExeApplicationRev))
			{
				ErrorRunner error;
				//Some controls
				if (_currExeApplicationRev is null)
				{
					error = new ErrorRunner(LauncherCoreDef.ErrorCore.ExeApplicationRevExpected.ToString());
					return new RunStageCtx(RunStage.InternalError, error);
				}
				//the Application is read from ExeApplicationRev
				_currApplication = _prirevelReposit.BinMgr.FindApplicationById(_currExeApplicationRev.ApplicationId);
				return new RunStageCtx(RunStage.StartResumeExeApplicationRev);
			}
			else
			{
				ErrorRunner error = new ErrorRunner(LauncherCoreDef.ErrorCore.RunTargetNotSet.ToString());
				return new RunStageCtx(RunStage.InternalError, error);
			}
		}

		/// <summary>
		/// A revision with no screens goes straight to EndsExeApplicationRev and StopRun without
		/// building an exe revision; otherwise the exe revision and its first run epoch are built,
		/// made current in ExecMgr, and the screen with Order 0 is selected next.
		/// </summary>
		private RunStageCtx DoStartExeApplicationRev()
		{
			_currlistScreenInAppRev = _currApplicationRev.ListScreenInAppRev;

			if (_currlistScreenInAppRev.Count == 0)
			{
				return new RunStageCtx(RunStage.EndsExeApplicationRev);
			}

			_execBuilder.BuildExeApplicationRev(_currApplication, _currApplicationRev, _currExeApplicationRevParams, out ExeApplicationRev exeApplicationRev, out ExeApplicationRevRunEpoch exeApplicationRevRunEpoch);
			_currExeApplicationRev = exeApplicationRev;
			_execMgr.StartExeApplicationRev(_currExeApplicationRev, exeApplicationRevRunEpoch);


			return new RunStageCtx(RunStage.SelectFirstScreen);
		}

		/// <summary>
		/// The last run epoch is looked up before the new epoch is created and started, so the
		/// screen to resume is taken from an epoch that existed before this call; that screen is
		/// the one with the latest begin time and is shown as a replay.
		/// </summary>
		private RunStageCtxBase DoStartResumeExeApplicationRev()
		{
			_currApplicationRev = _prirevelReposit.BinMgr.FindApplicationRevById(_currExeApplicationRev.ApplicationRevId);
			_currlistScreenInAppRev = _currApplicationRev.ListScreenInAppRev;
			ExeApplicationRevRunEpoch lastExeRunEpoch = _execMgr.FindLastExeRunEpoch(_currExeApplicationRev);

			_execBuilder.SetApplication(_currApplication, _currExeApplicationRevParams);
			_execBuilder.CreateExeApplicationRevRunEpoch(_currExeApplicationRev, out ExeApplicationRevRunEpoch currExeApplicationRevRunEpoch);
			_execMgr.StartResumeApplicationRev(_currExeApplicationRev, currExeApplicationRevRunEpoch);

			//Und on reprend le dernierscreen montré d'apres le datetime
			ExeScreen lastExeScreen = _execMgr.FindLastExeScreenByDTBegin(lastExeRunEpoch);
			_currScreenInAppRev = _currlistScreenInAppRev.Where(siap => siap.Id.Equals(lastExeScreen.ScreenInAppRevId)).FirstOrDefault();
			return new RunStageCtxDisplayScreen(_currApplication,_currScreenInAppRev, LauncherCoreDef.RunExecScreenType.Replay);
			
		}

		/// <summary>
		/// The first screen is the one with Order 0, wherever it sits in the list, and is shown as
		/// a fresh Run.
		/// </summary>
		private RunStageCtxBase DoSelectFirstScreen()
		{
			_currScreenInAppRev = _currlistScreenInAppRev.Where(sia => sia.Order == 0).FirstOrDefault();
			return new RunStageCtxDisplayScreen(_currApplication, _currScreenInAppRev,LauncherCoreDef.RunExecScreenType.Run);
		}
		/// <summary>
		/// Next means Order plus one: from Order 2 it looks for Order 3, and if no screen has that
		/// Order the run ends through EndsExeApplicationRev; a screen already shown in this exe
		/// revision, matched by ScreenId, is shown as a replay.
		/// </summary>
		private RunStageCtxBase DoSelectNextScreen()
		{
			int nextPos = _currScreenInAppRev.Order + 1;
			_currScreenInAppRev = _currlistScreenInAppRev.Where(sia => sia.Order == nextPos).FirstOrDefault();
			if (_currScreenInAppRev is null)
			{
				return new RunStageCtx(RunStage.EndsExeApplicationRev);
			}

			LauncherCoreDef.RunExecScreenType runExecScreenType = LauncherCoreDef.RunExecScreenType.Run;
			ExeScreen exeScreenLast = _prirevelReposit.ExecResult.FindLastExeScreenByScreenId(_currExeApplicationRev, _currScreenInAppRev.ScreenId);
			if (exeScreenLast != null) runExecScreenType = LauncherCoreDef.RunExecScreenType.Replay;
			return new RunStageCtxDisplayScreen(_currApplication, _currScreenInAppRev, runExecScreenType);

		}
		/// <summary>
		/// Previous is found by ExeScreen begin time through ExecMgr, not by Order, and is always
		/// shown as a replay.
		/// </summary>
		private RunStageCtxBase DoSelectPrevScreen()
		{
			ExeScreen currExeScreen = _execMgr.FindPrevExeScreenByDTBegin();
			if (currExeScreen == null)
			{
				// No error is reported; only the dialog is shown and the run waits.
				DialogBoxDesc dialogBoxDesc = new DialogBoxDesc
				{
					DialogBoxType = DialogBoxType.ErrorNoPreviousScreenExists,
					Title = "Error", 
					Text = "Any previous screen exists."
				};
				ActionDisplayDlgBox(dialogBoxDesc);
				return new RunStageCtx(RunStage.NoMoreStageForNow);
			}

			_currScreenInAppRev = _currApplicationRev.ListScreenInAppRev.Where(sia => sia.Id.Equals(currExeScreen.ScreenInAppRevId)).FirstOrDefault();
			return new RunStageCtxDisplayScreen(_currApplication, _currScreenInAppRev, LauncherCoreDef.RunExecScreenType.Replay);
		}

		/// <summary>
		/// Builds the ExeScreen in ExecMgr's current run epoch and starts it in ExecMgr before the
		/// UI receives it; the chain then halts until user input.
		/// </summary>
		private RunStageCtxBase DoDisplayScreen(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtxDisplayScreen runStageCtx = (RunStageCtxDisplayScreen)runStageCtxBase;
			ExeApplicationRevRunEpoch currExeApplicationRevRunEpoch = _execMgr.CurrExeRunEpoch;
			ExeScreen exeScreen = _execBuilder.BuildExeScreenContent(currExeApplicationRevRunEpoch, runStageCtx.ScreenInAppRev);

			//Look if existing previous screen exists for the same ScreenInApp, if so copy values (valud in currScreen have the precedence)
			ExeScreen exeScreenLastForThisScreenInApp = _execMgr.FindPrevExeScreenSameScreen(_execMgr.CurrExeApplicationRev,exeScreen);
			if (exeScreenLastForThisScreenInApp != null) _execBuilder.CopyComponentsvalues(exeScreenLastForThisScreenInApp, exeScreen);

			_execMgr.StartExeScreen(exeScreen);

			ActionDisplayScreen(_currApplication, exeScreen);

			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}

		/// <summary>
		/// For every command type, the current screen is ended and the command passed to ExecMgr
		/// before branching; Next, Prev, Abort, Pause and End map to their stages, and any other
		/// type becomes an InternalError.
		/// </summary>
		private RunStageCtxBase DoScreenChainCmdFired(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtxLinkToExeScreenChainCmd runStageCtx = (RunStageCtxLinkToExeScreenChainCmd)runStageCtxBase;
			//First stop the exiting exeScreen
			_execMgr.EndExeScreen();
			//The Manager decorate the current ExeScreen Context for the ActionScreenChainCmd on the current ExeScreen
			//This is NOT SCREEN_ChainCMD to CmdParams system
			_execMgr.ActionScreenChainCmdFired(runStageCtx.LinkToExeScreenChainCmd);

			if (runStageCtx.LinkToExeScreenChainCmd.ExeScreenChainCmd.ScreenChainCmdType.Equals(ScreenChainCmdType.Next))
			{
				return new RunStageCtx(RunStage.SelectNextScreen);
			}
			else if (runStageCtx.LinkToExeScreenChainCmd.ExeScreenChainCmd.ScreenChainCmdType.Equals(ScreenChainCmdType.Prev))
			{
				return new RunStageCtx(RunStage.SelectPrevScreen);
			}
			else if (runStageCtx.LinkToExeScreenChainCmd.ExeScreenChainCmd.ScreenChainCmdType.Equals(ScreenChainCmdType.Abort))
			{
				return new RunStageCtx(RunStage.AbortProcess);
			}
			else if (runStageCtx.LinkToExeScreenChainCmd.ExeScreenChainCmd.ScreenChainCmdType.Equals(ScreenChainCmdType.Pause))
			{
				return new RunStageCtx(RunStage.PauseProcess);
			}
			else if (runStageCtx.LinkToExeScreenChainCmd.ExeScreenChainCmd.ScreenChainCmdType.Equals(ScreenChainCmdType.End))
			{
				return new RunStageCtx(RunStage.EndProcess);
			}
			else
				return new RunStageCtx(RunStage.InternalError, new ErrorRunner(LauncherCoreDef.ErrorCore.ScreenChainCmdTypeNotImplemented.ToString()));
		}
		/// <summary>
		/// Reached when no next screen exists or the revision has no screens; it only stops the
		/// run.
		/// </summary>
		private RunStageCtx DoEndsExeApplicationRev()
		{
			return new RunStageCtx(RunStage.StopRun);
		}

		/// <summary>
		/// Title and text are read from the text provider in the language set by Init.
		/// </summary>
		private RunStageCtx DoAbortProcess()
		{
			DialogBoxDesc dialogBoxDesc = new DialogBoxDesc
			{
				DialogBoxType = DialogBoxType.AbortRequestExeApplicationRev,
				Title = _mainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxQuestionAbortExecutionApplicationTitle.ToString()),
				Text = _mainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxQuestionAbortExecutionApplicationText.ToString())
			};
			ActionDisplayDlgBox(dialogBoxDesc);
			// The dialog answer arrives via DialogBoxExecuted, which runs the next stages itself.
			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}
		/// <summary>
		/// Passes Abort to ExecMgr with true (the cancel handler passes false), aborts the exe
		/// revision, then stops the run.
		/// </summary>
		private RunStageCtx DoAbortProcessConfirmed()
		{
			logger.Info("The Abort of the Run process is confirmed");
			_execMgr.ActionScreenChainCmdFired(ScreenChainCmdType.Abort, true);
			_execMgr.AbortExeApplicationRev();

			return new RunStageCtx(RunStage.StopRun);
		}
		/// <summary>
		/// No stage follows the cancel; the chain halts until the UI calls in again.
		/// </summary>
		private RunStageCtx DoAbortProcessCancelled()
		{
			logger.Info("The Abort of the Run process is cancelled");
			_execMgr.ActionScreenChainCmdFired(ScreenChainCmdType.Abort, false);

			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}
		private RunStageCtx DoPauseProcess()
		{
			DialogBoxDesc dialogBoxDesc = new DialogBoxDesc
			{
				DialogBoxType = DialogBoxType.PauseRequestExeApplicationRev,
				Title = _mainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxQuestionPauseExecutionApplicationTitle.ToString()),
				Text = _mainResxProvider.GetText(DataModelDef.SystemTextCode.DlgBoxQuestionPauseExecutionApplicationText.ToString())
			};
			ActionDisplayDlgBox(dialogBoxDesc);
			// As in DoAbortProcess, the answer comes back through DialogBoxExecuted.
			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}
		/// <summary>
		/// Same order as the confirmed abort: passes Pause with true, pauses the exe revision in
		/// ExecMgr, then stops the run.
		/// </summary>
		private RunStageCtx DoPauseProcessConfirmed()
		{
			_execMgr.ActionScreenChainCmdFired(ScreenChainCmdType.Pause, true);
			_execMgr.PauseExeApplicationRev();

			return new RunStageCtx(RunStage.StopRun);
		}
		private RunStageCtx DoPauseProcessCancelled()
		{
			logger.Info("The Pause of the Run process is cancelled");
			_execMgr.ActionScreenChainCmdFired(ScreenChainCmdType.Pause, false);

			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}


		/// <summary>
		/// Ends the exe revision in ExecMgr and returns Ready, which the dispatcher turns into
		/// StopRun, so an End command also reaches ActionExecutionEnds.
		/// </summary>
		private RunStageCtx DoEndProcess()
		{
			logger.Info("Ends the Run process");
			_execMgr.EndExeApplicationRev();
			_currRunStage = RunStage.Ready;
			return new RunStageCtx(_currRunStage);
		}
		#endregion DoSomething

		/// <summary>
		/// Resets to Ready before calling ActionExecutionEnds; the dispatcher then returns false,
		/// ending the current ExecAllNextRunStage loop.
		/// </summary>
		private void ProcessStopRun()
		{
			logger.Info("Stop the Run");
			_currRunStage = RunStage.Ready;
			ActionExecutionEnds();
		}

		/// <summary>
		/// Expects a RunStageCtx that carries an Error and shows its code in a fatal dialog; the
		/// run stops only once the UI answers through DialogBoxExecuted, which maps
		/// InternalFatalError to StopRun.
		/// </summary>
		private RunStageCtx ProcessInternalError(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtx runStageCtx = (RunStageCtx)runStageCtxBase;

			DialogBoxDesc dialogBoxDesc = new DialogBoxDesc
			{
				DialogBoxType = DialogBoxType.InternalFatalError,
				Title = _mainResxProvider.GetText("Internal Error"),
				Text = _mainResxProvider.GetText("An unexpected fatal error has occured in the application, the execution stops now. ErrorCode=" + runStageCtx.Error.Code)
			};
			ActionDisplayDlgBox(dialogBoxDesc);

			return new RunStageCtx(RunStage.NoMoreStageForNow);
		}
		private RunStageCtx ProcessUndefinedAction()
		{
			 return new RunStageCtx(RunStage.StopRun);
		}

		/// <summary>
		/// Sets the selected row on the control passed with the event and on the control with the
		/// same id found in the step's UI container, then saves the step before notifying ExecMgr;
		/// no stage follows.
		/// </summary>
		private RunStageCtx ProcessComboBoxItemSelected(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtxComboBox_ItemSelected runStageCtx = (RunStageCtxComboBox_ItemSelected)runStageCtxBase;

			//Update ExeUIComboBox
			runStageCtx.ExeUIComboBox.ExeDataTableRowSelected = runStageCtx.ExeDataTableRow;
			ExeUIComboBox exeUIComboBox = _builderHelper.FindExeUIComponentById(runStageCtx.ExeStep.ExeUIContainer,runStageCtx.ExeUIComboBox.Id) as ExeUIComboBox;
			exeUIComboBox.ExeDataTableRowSelected = runStageCtx.ExeDataTableRow;
			_prirevelReposit.ExecResult.UpdateExeStep(runStageCtx.ExeStep);
			_execMgr.ActionComboboxItemSelected(runStageCtx.ExeStep, runStageCtx.ExeUIComboBox, runStageCtx.ExeDataTableRow);
			return new RunStageCtx(RunStage.NoMoreStageForNow);

		}

		/// <summary>
		/// Stores the new text on the control, saves the step, then notifies ExecMgr; no stage
		/// follows.
		/// </summary>
		private RunStageCtx ProcessTextBoxTextChanged(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtxTextBox_TextChanged runStageCtx = (RunStageCtxTextBox_TextChanged)runStageCtxBase;

			//Update ExeUITextBox
			runStageCtx.ExeUITextBox.Text = runStageCtx.Text;
			_prirevelReposit.ExecResult.UpdateExeStep(runStageCtx.ExeStep);

			_execMgr.ActionTextBoxTextChanged(runStageCtx.ExeStep, runStageCtx.ExeUITextBox);
			return new RunStageCtx(RunStage.NoMoreStageForNow);

		}
		/// <summary>
		/// Same sequence as the text box handler, with the checked state stored on the radio
		/// button.
		/// </summary>
		private RunStageCtx ProcessRadioButtonChecked(RunStageCtxBase runStageCtxBase)
		{
			RunStageCtxRadioButton_Checked runStageCtx = (RunStageCtxRadioButton_Checked)runStageCtxBase;

			//Update ExeUIRadioButton
			runStageCtx.ExeUIRadioButton.IsChecked = runStageCtx.IsChecked;
			_prirevelReposit.ExecResult.UpdateExeStep(runStageCtx.ExeStep);

			_execMgr.ActionRadioButtonChecked(runStageCtx.ExeStep, runStageCtx.ExeUIRadioButton);
			return new RunStageCtx(RunStage.NoMoreStageForNow);

		}
		#endregion Private methods


	}


}
