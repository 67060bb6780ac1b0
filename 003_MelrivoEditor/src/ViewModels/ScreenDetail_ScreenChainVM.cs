/*
 * Lets the user pick the screen chain model a screen uses and lists the commands of the screen's
 * chain. Init loads every model from the repository's models manager and, if the screen already
 * has a chain, selects the model with the matching id without rebuilding the chain. Selecting a
 * model through the bound property asks the editor core to create a chain for the screen from that
 * model. It then raises change notification and refills the command list from the screen's current
 * chain. The command selection is plain storage with no notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using MoellonToolkit.MVVMBase;
using Melrivo.Editor.Core;
using Melrivo.Editor.Controllers;
using Melrivo.Core.Common;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenDetail_ScreenChainVM : ContentBaseVM
    {
        BuilderHelper _builderHelper;
        Screen _screen;

        public ScreenDetail_ScreenChainVM(Screen screen)
        {
            _builderHelper = new BuilderHelper(AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit);

            ListScreenChainModelInListVM = new ObservableCollection<ScreenChainModelInListVM>();
            ListScreenChainCmdInListVM = new ObservableCollection<ScreenChainCmdInListVM>();

            _screen = screen;

            Init();
        }

        #region Visual element to Bind
        public ObservableCollection<ScreenChainModelInListVM> ListScreenChainModelInListVM { get; private set; }

        private ScreenChainModelInListVM _selectedScreenChainModelInListVM = null;
        public ScreenChainModelInListVM SelectedScreenChainModelInListVM
        {
            get
            {
                return _selectedScreenChainModelInListVM;
            }
            set
            {
                // The view always passes update=true here, so each selection rebuilds the screen's
                // chain, even when the same model is picked again.
                SetSelectedScreenChainModelInListVM(value, true);
            }
        }

        public ObservableCollection<ScreenChainCmdInListVM> ListScreenChainCmdInListVM { get; private set; }

        private ScreenChainCmdInListVM _selectedScreenChainCmdInListVM = null;
        public ScreenChainCmdInListVM SelectedScreenChainCmdInListVM
        {
            get
            {
                return _selectedScreenChainCmdInListVM;
            }
            set
            {
                _selectedScreenChainCmdInListVM = value;
            }
        }
        #endregion

        void Init()
        {
            // Load List of defined ScreenChainModel, and check, if current screen has already a screen chain      
            foreach (ScreenChainModel scm in AppCtrlLocator.AppCtrl.PrirevelReposit.ModelsMgr.GetListScreenChainModel())
            {
                ScreenChainModelInListVM item = new ScreenChainModelInListVM(scm);
                ListScreenChainModelInListVM.Add(item);
                // Screens without a chain are left with no model selected and an empty command
                // list. If several models shared the chain's id, each match would reselect and
                // refill, and the last one would stay selected.
                if (_screen.ScreenChain != null)
                {
                    // The screen's own chain is only selected, not made again from its model.
                    if (_screen.ScreenChain.ScreenChainModelId.Equals(scm.Id) == true)
                        SetSelectedScreenChainModelInListVM(item, false);
                }
            }
        }

        /// <summary>
        /// Order matters: the chain must be created before FillListScreenChainCmd reads
        /// screen.ScreenChain, or the list would show the previous chain's commands.
        /// </summary>
        void SetSelectedScreenChainModelInListVM(ScreenChainModelInListVM vm, bool update)
        {
            _selectedScreenChainModelInListVM = vm;

            // save it
            if (update == true)
                UpdateSelectedScreenChainModel(_screen, vm);

            RaisePropertyChanged("SelectedScreenChainModelInListVM");

            // refill the list
            FillListScreenChainCmd(_screen);

        }

        void UpdateSelectedScreenChainModel(Screen screen, ScreenChainModelInListVM vm)
        {
            AppCtrlLocator.AppCtrl.EditorCore.CreateScreenChainForScreen(screen, vm.ScreenChainModel);
        }

        void FillListScreenChainCmd(Screen screen)
        {
            // Clearing first keeps commands from piling up across selections; if the screen has no
            // chain, the list stays empty.
            ListScreenChainCmdInListVM.Clear();
            if (screen.ScreenChain == null)
                return;

            foreach (ScreenChainCmd scc in screen.ScreenChain.ListScreenChainCmd)
            {
                ScreenChainCmdInListVM item = new ScreenChainCmdInListVM(scc);
                ListScreenChainCmdInListVM.Add(item);
            }
        }
    }
}
