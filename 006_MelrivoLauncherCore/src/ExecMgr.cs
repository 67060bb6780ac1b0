/*
 * Tracks one execution of an application revision, keeping the revision, its current run epoch and
 * the current ExeScreen in fields. Callers set these fields through the Start methods, and every
 * other method reads them. End, Abort and Pause each stamp the epoch and the revision with one
 * shared end time and a termination kind, then save both through the repository's ExecResult. Each
 * UI action is appended to the current ExeScreen, and the whole screen is saved again after every
 * action. Until the matching Start method has run, the fields are null, and any method that reads
 * them throws NullReferenceException.
 */
using System;
using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class ExecMgr
    {
        /// <summary>
        /// Repository received in the constructor; its ExecResult stores and looks up every
        /// execution record this class touches.
        /// </summary>
        IPrirevelReposit _prirevelReposit;
        /// <summary>
        /// Revision being executed, set by StartExeApplicationRev or StartResumeApplicationRev.
        /// </summary>
        ExeApplicationRev _exeApplicationRev;
        /// <summary>
        /// Run epoch being executed, set together with the revision by either Start method.
        /// </summary>
        ExeApplicationRevRunEpoch _exeRunEpoch;
        /// <summary>
        /// Screen being executed, set by StartExeScreen and read by EndExeScreen, every Action
        /// method and FindPrevExeScreenByDTBegin.
        /// </summary>
        ExeScreen _exeScreen;

        public ExecMgr(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        /// <summary>
        /// Returns whatever the last Start call stored, or null before any Start call.
        /// </summary>
        public ExeApplicationRev CurrExeApplicationRev
        {
            get { return _exeApplicationRev; }
        }

        public ExeApplicationRevRunEpoch CurrExeRunEpoch
        {
            get { return _exeRunEpoch; }
        }

        /// <summary>
        /// Starts a fresh run by copying the revision's DTBegin onto the epoch, so both begin at
        /// the same instant. Nothing is saved here; the records are first written when the run
        /// ends, aborts or pauses.
        /// </summary>
        public void StartExeApplicationRev(ExeApplicationRev exeApplicationRev, ExeApplicationRevRunEpoch exeRunEpoch)
        {
            _exeApplicationRev = exeApplicationRev;
            _exeRunEpoch = exeRunEpoch;

            _exeRunEpoch.DTBegin = _exeApplicationRev.DTBegin;
        }

        /// <summary>
        /// Resuming leaves the epoch's DTBegin as the caller set it, so a resumed epoch keeps its
        /// own start time instead of the revision's.
        /// </summary>
        public void StartResumeApplicationRev(ExeApplicationRev exeApplicationRev, ExeApplicationRevRunEpoch exeRunEpoch)
        {
            _exeApplicationRev = exeApplicationRev;
            _exeRunEpoch = exeRunEpoch;
        }

        /// <summary>
        /// DateTime.Now is read once and copied, so the epoch and the revision get an identical
        /// DTEnd. The epoch is saved before the revision.
        /// </summary>
        public void EndExeApplicationRev()
        {
            _exeRunEpoch.DTEnd = DateTime.Now;
            _exeApplicationRev.DTEnd = _exeRunEpoch.DTEnd;
            _exeApplicationRev.Termination = ExeApplicationTermination.Normal;

            _prirevelReposit.ExecResult.UpdateExeRunEpoch(_exeRunEpoch);
            _prirevelReposit.ExecResult.UpdateExeApplicationRev(_exeApplicationRev);
        }

        /// <summary>
        /// Same stamping and saving as EndExeApplicationRev, but the termination is recorded as
        /// Abort.
        /// </summary>
        public void AbortExeApplicationRev()
        {
            _exeRunEpoch.DTEnd = DateTime.Now;
            _exeApplicationRev.DTEnd = _exeRunEpoch.DTEnd;
            _exeApplicationRev.Termination = ExeApplicationTermination.Abort;

            _prirevelReposit.ExecResult.UpdateExeRunEpoch(_exeRunEpoch);
            _prirevelReposit.ExecResult.UpdateExeApplicationRev(_exeApplicationRev);
        }

        /// <summary>
        /// Each pause overwrites the revision's DTEnd, so after a pause, a resume and an end, the
        /// revision holds the time of the final end.
        /// </summary>
        public void PauseExeApplicationRev()
        {
            _exeRunEpoch.DTEnd = DateTime.Now;
            _exeApplicationRev.DTEnd = _exeRunEpoch.DTEnd;
            _exeApplicationRev.Termination = ExeApplicationTermination.Pause;

            _prirevelReposit.ExecResult.UpdateExeRunEpoch(_exeRunEpoch);
            _prirevelReposit.ExecResult.UpdateExeApplicationRev(_exeApplicationRev);
        }

        /// <summary>
        /// Only stores the screen. The previous screen is neither ended nor saved here, so
        /// EndExeScreen has to run first if its end time should be recorded.
        /// </summary>
        public void StartExeScreen(ExeScreen exeScreen)
        {
            _exeScreen = exeScreen;
        }

        /// <summary>
        /// Stamps the screen with the local clock and saves it; StartExeScreen must have run first.
        /// </summary>
        public void EndExeScreen()
        {
            _exeScreen.DTEnd = DateTime.Now;
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);
        }

        /// <summary>
        /// Passes the current revision and current screen, so both a Start method and
        /// StartExeScreen must have run first.
        /// </summary>
        public ExeScreen FindPrevExeScreenByDTBegin()
        {
            return _prirevelReposit.ExecResult.FindPrevExeScreenByDTBegin(_exeApplicationRev, _exeScreen);
        }

        public ExeScreen FindPrevExeScreenSameScreen(ExeApplicationRev exeApplicationRev, ExeScreen exeScreen)
        {
            return _prirevelReposit.ExecResult.FindPrevExeScreenSameScreen(exeApplicationRev, exeScreen);
        }

        /// <summary>
        /// The lookup uses the revision's Id, so a null revision throws here.
        /// </summary>
        public ExeApplicationRevRunEpoch FindLastExeRunEpoch(ExeApplicationRev exeApplicationRev)
        {
            return _prirevelReposit.ExecResult.FindLastExeRunEpochOfExeApplicationRevByDTBegin(exeApplicationRev.Id);
        }

        public ExeScreen FindLastExeScreenByDTBegin(ExeApplicationRevRunEpoch exeRunEpoch)
        {
            return _prirevelReposit.ExecResult.FindLastExeScreenByDTBegin(exeRunEpoch.Id);
        }

        /// <summary>
        /// Records a chain command the user fired on the current screen, marked as
        /// UserOrSystem.User. The screen is saved after every action, so the stored copy is never
        /// behind by more than one action.
        /// </summary>
        public void ActionScreenChainCmdFired(LinkToExeScreenChainCmd linkToExeScreenChainCmd)
        {
            ExeActionScreenChainCmdFired exeActionScreenChainCmdFired = new ExeActionScreenChainCmdFired(linkToExeScreenChainCmd.ExeScreenChainCmd, UserOrSystem.User);

            _exeScreen.AddAction(exeActionScreenChainCmdFired);
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);

        }

        /// <summary>
        /// Overload that records the user's response to a chain command of the given type, together
        /// with whether it was confirmed.
        /// </summary>
        public void ActionScreenChainCmdFired(ScreenChainCmdType type, bool isConfirmed)
        {
            ExeActionScreenChainCmdResponse exeActionScreenChainCmdResponse = new ExeActionScreenChainCmdResponse(type, isConfirmed, UserOrSystem.User);

            _exeScreen.AddAction(exeActionScreenChainCmdResponse);
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);
        }

        /// <summary>
        /// Records the row the user selected in a combobox of the given step.
        /// </summary>
        public void ActionComboboxItemSelected(ExeStep exeStep, ExeUIComboBox exeUIComboBox, ExeDataTableRow selectedRow)
        {
            ExeActionComboboxItemSelected exeActionComboboxItemSelected = new ExeActionComboboxItemSelected(exeStep,
                exeUIComboBox, selectedRow, UserOrSystem.User);

            _exeScreen.AddAction(exeActionComboboxItemSelected);
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);
        }

        /// <summary>
        /// Records text entered in a text box, taking its state from the ExeUITextBox passed in.
        /// </summary>
        public void ActionTextBoxTextChanged(ExeStep exeStep, ExeUITextBox exeUITextBox)
        {
            ExeActionTextBoxInput exeActionTextBoxInput = new ExeActionTextBoxInput(exeStep, exeUITextBox, UserOrSystem.User);

            _exeScreen.AddAction(exeActionTextBoxInput);
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);
        }

        /// <summary>
        /// Records a radio button the user checked within the given step.
        /// </summary>
        public void ActionRadioButtonChecked(ExeStep exeStep, ExeUIRadioButton exeUIRadioButton)
        {
            ExeActionRadioButtonChecked exeActionRadioButtonChecked = new ExeActionRadioButtonChecked(exeStep, exeUIRadioButton, UserOrSystem.User);

            _exeScreen.AddAction(exeActionRadioButtonChecked);
            _prirevelReposit.ExecResult.UpdateExeScreen(_exeScreen);

        }


    }
}
