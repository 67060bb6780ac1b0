using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using Melrivo.Reposit.Contract;

namespace Melrivo.Tests
{
    /// <summary>
    /// Joins a LauncherCore the way the launcher's run view model does: screens shown are kept,
    /// dialogs are answered from inside ActionDisplayDlgBox, and ends are counted.
    /// </summary>
    public class RunDriver
    {
        public readonly LauncherCore Core;
        public readonly List<ExeScreen> Shown = new List<ExeScreen>();
        public readonly List<DialogBoxDesc> Dialogs = new List<DialogBoxDesc>();
        public DialogBoxResult Answer = DialogBoxResult.YesOk;
        public int Ends;
        private readonly IPrirevelReposit _repo;

        public RunDriver(IPrirevelReposit repo)
        {
            _repo = repo;
            Core = new LauncherCore(repo);
            Core.Init();
            Core.ActionDisplayScreen = (app, exeScreen) => Shown.Add(exeScreen);
            Core.ActionExecutionEnds = () => Ends++;
            Core.ActionDisplayDlgBox = desc =>
            {
                Dialogs.Add(desc);
                desc.Result = Answer;
                Core.DialogBoxExecuted(desc);
            };
        }

        /// <summary>
        /// The parameters of a single-language application, as the launcher's list makes them.
        /// </summary>
        public ExeApplicationRevParams Params(Application app)
        {
            var exeParams = new ExeApplicationRevParams();
            exeParams.Name = "run";
            exeParams.SelectedLanguageCode = _repo.SettingsMgr.FindLanguageCodeById(app.I18nMgr.DefaultLanguageCodeId);
            exeParams.SelectedLangTranslatedTextCode = _repo.BinMgr.FindLangTranslatedTextCodeById(app, app.I18nMgr.ListLangTranslatedTextCodeId.First());
            return exeParams;
        }

        public void Start(Application app, ApplicationRev appRev)
        {
            var exeParams = Params(app);
            _repo.ExecResult.SaveExeApplicationRevParams(exeParams);
            Core.SetApplicationRevToExecute(appRev, exeParams);
            Core.StartRun();
        }

        public ExeApplicationRev Run()
        {
            return _repo.ExecResult.GetListExeApplicationRev().Single();
        }

        /// <summary>
        /// Fires a command of the screen shown last; a pause first keeps the screens' start times
        /// apart, as a user's clicks do.
        /// </summary>
        public void Fire(ScreenChainCmdType type)
        {
            Thread.Sleep(20);
            var cmd = Shown.Last().ExeScreenChain.ListExeScreenChainCmd.Single(c => c.ScreenChainCmdType == type);
            Core.DoActionUIButtonIsFired(null, new LinkToExeScreenChainCmd(cmd));
        }

        public List<ExeStep> Steps(ExeScreen exeScreen)
        {
            return exeScreen.ListExeStepId.Select(id => _repo.ExecResult.FindExeStepById(id)).ToList();
        }

        public static T Find<T>(ExeUIComponentBase component, string name) where T : ExeUIComponentBase
        {
            if (component is T found && found.Name == name)
                return found;
            return BuilderHelper.ListExeUIComponentChildren(component).Select(c => Find<T>(c, name)).FirstOrDefault(c => c != null);
        }
    }
}
