/*
 * Lists finished executions of applications and lets the user export or delete the selected one.
 * The constructor and Refresh both run Init, which empties the list and the selection, reads every
 * stored execution record from the repository, wraps each with its application and revision, and
 * keeps those whose termination is not Pause. The export and delete commands are enabled only
 * while a row is selected. Delete removes the record from the store first and then from the bound
 * list.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.ViewModels;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using NLog;
using Melrivo.Launcher.Controllers;
using Melrivo.Launcher.Core;

namespace Melrivo.Launcher.ViewModels
{
    public class AppliExecutionResultsVM : ViewModelBase
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region public methods ============================
        //--------------------
        public AppliExecutionResultsVM()
        {
            // The collection must exist before Init runs, because Init clears it and then adds to
            // it.
            ListExeApplicationRevFinishedVM = new ObservableCollectionExt<ExeApplicationRevVM>();
            Init();
        }

        //--------------------
        public void Refresh()
        {
            Init();
        }

        //--------------------
        public ObservableCollectionExt<ExeApplicationRevVM> ListExeApplicationRevFinishedVM
        {
            get;
            set;
        }
        //--------------------
        private ExeApplicationRevVM _selectedExeApplicationRevFinishedVM = null;
        /// <summary>
        /// This is the bound selection. The setter stores the value without raising a change
        /// notification, and both commands read the backing field to decide whether they can run.
        /// </summary>
        public ExeApplicationRevVM SelectedExeApplicationRevFinishedVM
        {
            get
            {
                return _selectedExeApplicationRevFinishedVM;
            }
            set
            {
                _selectedExeApplicationRevFinishedVM = value;
            }
        }
        #endregion public methods ============================

        #region private methods ============================
        //------------------
        private void Init()
        {
            ListExeApplicationRevFinishedVM.Clear();
            // Init clears the backing field rather than the property, so after a reload nothing is
            // selected and both commands stay disabled until the user picks a row again.
            _selectedExeApplicationRevFinishedVM = null;

            IEnumerable<ExeApplicationRev> listExeApplicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.ExecResult.GetListExeApplicationRev();
            foreach (ExeApplicationRev exeApplicationRev in listExeApplicationRev)
            {
                // Each record carries only ids, so the application and the revision are looked up
                // and held by the row view model, where export reads them back.
                Application application = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindApplicationById(exeApplicationRev.ApplicationId);
                ApplicationRev applicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.BinMgr.FindApplicationRevById(exeApplicationRev.ApplicationRevId);
                ExeApplicationRevVM exeAppRevVM = new ExeApplicationRevVM(application, applicationRev, exeApplicationRev);

                // Paused runs belong to the paused list; every other termination value counts as
                // finished here.
                if (exeApplicationRev.Termination != ExeApplicationTermination.Pause)
                {
                    // For example, with four stored runs of which one is paused, the list gets
                    // three rows, in the order the repository returns them.
                    ListExeApplicationRevFinishedVM.Add(exeAppRevVM);
                }
            }
        }
        #endregion private methods ============================

        #region Command ============================
        // Export the result of the execution in a file --------------
        private ICommand _exportExecResultCmd = null;
        public ICommand ExportExecResultCmd
        {
            get
            {
                if (_exportExecResultCmd == null)
                {
                    // The command is created once, on first read, and then cached, so every
                    // binding shares it. Its can-execute check gates the action on a selection.
                    _exportExecResultCmd = new RelayCommand(param => this.DoExportExecResult(),
                                           param => this.CanDoExportExecResult());
                }
                return _exportExecResultCmd;
            }
        }
        //---------------------
        private Boolean CanDoExportExecResult()
        {
            if (_selectedExeApplicationRevFinishedVM == null)
                return false;
            return true;
        }
        //--------------------
        private void DoExportExecResult()
        {
            // The folder dialog starts from the current directory and returns the folder and the
            // file name separately.
            string initialPath = ".";
            string selectedPath;
            string selectedFileName;

            // Only an OK answer exports; any other result changes nothing. The full path is the
            // folder, a backslash and the file name, so folder out and name run.csv give
            // out\run.csv. The export is written as CSV with the selected row's application,
            // revision and execution record.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgSelectFolder(initialPath, out selectedPath, out selectedFileName) == CommonDlgResult.btn1_Yes_Ok)
            {
                // OK, the user has selected a file name, export the result.
                AppCtrlLocator.AppCtrl.ExportExecResult(
                     ExecResultExportType.Csv,
                    selectedPath + @"\" + selectedFileName,
                    _selectedExeApplicationRevFinishedVM.ApplicationDesc,
                    _selectedExeApplicationRevFinishedVM.ApplicationRev,
                    _selectedExeApplicationRevFinishedVM.ExeApplicationRev);
            }
        }

        //###################################################
        // Delete an execution----
        public ICommand _deleteExecResultCmd = null;
        public ICommand DeleteExecResultCmd
        {
            get
            {
                if (_deleteExecResultCmd == null)
                {
                    // This follows the same lazy, cached pattern as the export command.
                    _deleteExecResultCmd = new RelayCommand(param => this.DoDeleteExecResult(),
                                           param => this.CanDoDeleteExecResult());
                }
                return _deleteExecResultCmd;
            }
        }
        //---------------------
        private Boolean CanDoDeleteExecResult()
        {
            if (_selectedExeApplicationRevFinishedVM == null)
                return false;

            return true;
        }
        //--------------------
        private void DoDeleteExecResult()
        {
            string winCaption = "Remove the execution result";
            string query = "Do you confirm the deletion of the execution result?";

            // Any answer other than OK to the confirmation returns without touching the store or
            // the list.
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.SMALL, winCaption, query) != CommonDlgResult.btn1_Yes_Ok)
            {
                return;
            }
            // The stored record is deleted before the row is removed from the bound list. The
            // selection is then cleared, which disables both commands.
            AppCtrlLocator.AppCtrl.RunnerCore.DeleteExeApplicationRev(_selectedExeApplicationRevFinishedVM.ExeApplicationRev);
            ListExeApplicationRevFinishedVM.Remove(_selectedExeApplicationRevFinishedVM);
            _selectedExeApplicationRevFinishedVM = null;
        }


        #endregion Command ============================
    }
}
