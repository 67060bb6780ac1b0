/*
 * Displays the consistency check for one application revision. Init asks the editor core's
 * consistency manager to check the application and revision. It then converts the resulting state
 * and its error and warning tallies to strings and rebuilds the list of item view models from the
 * result's items. Init runs once from the constructor and again each time RefreshCmd executes, so
 * the figures shown come from the latest run.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Views;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Windows.Input;
using System.Linq;

namespace Melrivo.Editor.ViewModels
{
    public class AppDetail_ConsistencyVM : ContentBaseVM
    {
        Application _application;
        ApplicationRev _applicationRev;

        /// <summary>
        /// The collection is created once in the constructor and afterwards only cleared and
        /// refilled, so views bound to this instance stay attached across refreshes.
        /// </summary>
        public ObservableCollectionExt<ConsistencyInListVM> ListConsistencyInListVM
        {
            get;
            private set;
        }
        ConsistencyInListVM _selectedConsistencyInListVM;
        public ConsistencyInListVM SelectedConsistencyInListVM
        {
            get { return _selectedConsistencyInListVM; }
            set
            {
                _selectedConsistencyInListVM = value;
            }
        }

        #region State
        /// <summary>
        /// State, ErrorCount and WarningCount have plain auto-setters that raise nothing; Init
        /// raises their change notifications itself after all three are set.
        /// </summary>
        public string State
        {
            get;
            set;
        }
        #endregion
        #region Error
        public string ErrorCount
        {
            get;
            set;
        }
        #endregion
        #region Warning
        public string WarningCount
        {
            get;
            set;
        }
        #endregion

        public AppDetail_ConsistencyVM(Application application, ApplicationRev applicationRev) 
        {
            // The list must exist before Init runs, because Init clears it and adds to it.
            ListConsistencyInListVM = new ObservableCollectionExt<ConsistencyInListVM>();

            // Both values are stored before Init because Init passes them to the consistency
            // manager on every run.
            _application = application;
            _applicationRev = applicationRev;
            Init();
        }
        ICommand _refreshCmd;
        public ICommand RefreshCmd
        {
            get
            {
                // The RelayCommand is built on first access and cached; CanDoRefresh returns true,
                // so refresh is always enabled.
                if (_refreshCmd == null)
                {
                    _refreshCmd = new RelayCommand(
                        param => this.DoRefresh(),
                        param => this.CanDoRefresh()
                        );
                }
                return _refreshCmd;
            }
        }
        bool CanDoRefresh(){ return true;}
        void DoRefresh() { Init(); }

        void Init()
        {
            RunConsistencyApplicationRev consistency;
            // The manager supplies the result through the out parameter, and the lines below read
            // it at once.
            AppCtrlLocator.AppCtrl.EditorCore.RunConsistencyMgr.ProcessConsistency(_application, _applicationRev, out consistency);

            State = consistency.State.ToString();
            // Items are counted by level: items at Error, Warning, Error give ErrorCount "2" and
            // WarningCount "1", and items at any other level count toward neither.
            ErrorCount = (from i in consistency.ListRunConsistencyItem where (i.Level == RunConsistencyLevel.Error) select i).Count().ToString();
            WarningCount = (from i in consistency.ListRunConsistencyItem where (i.Level == RunConsistencyLevel.Warning) select i).Count().ToString();

            // Clearing first makes a refresh replace the previous items instead of appending to
            // them.
            this.ListConsistencyInListVM.Clear();
            foreach(var elt in consistency.ListRunConsistencyItem)
            {
                ConsistencyInListVM vm = new ConsistencyInListVM(elt);
                this.ListConsistencyInListVM.Add(vm);
            }
            RaisePropertyChanged("State");
            RaisePropertyChanged("ErrorCount");
            RaisePropertyChanged("WarningCount");
        }
        
        
    }
}
