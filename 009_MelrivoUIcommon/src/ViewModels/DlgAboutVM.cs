/*
 * View model for an About dialog. It exposes a product name, chosen from the software kind passed
 * to the constructor, plus fixed version, web site and mail text for binding. Its close command
 * can always run. When it runs, it records OK as the dialog result and then invokes DoCloseView,
 * the action the view assigns so it can close itself. DlgResult stays NONE until that command
 * runs.
 */
using System.Windows.Input;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using Melrivo.DataModel;

namespace Melrivo.UI.common.ViewModels
{
    public class DlgAboutVM : ViewModelBase
    {
        // public properties ----------------------------------------------------------------------
        public CommonDlgResult DlgResult
        {
            get { return _dlgResult; }
        }

        public string Software
        {
            get
            {
                // Any value other than Editor yields the Launcher text.
                if (_software == DataModelDef.MelrivoSoftware.Editor)
                    return "Melrivo - Editor";
                else
                    return "Melrivo - Launcher";


            }
        }

        public string Version
        {
            get
            {
                return "0.0.1-Alpha";
            }
        }

        public string WebSite
        {
            get
            {
                return "https://software.example";
            }
        }

        public string Mail
        {
            get
            {
                return "contact@software.example";
            }
        }

        // ICommand property ----------------------------------------------------------------------
        public ICommand CloseCmd
        {
            get
            {
                // The command is created on the first get and cached, so every binding receives
                // the same instance.
                if (_closeCmd == null)
                {
                    _closeCmd = new RelayCommand(
                        param => DoClose(),
                        param => CanDoClose());
                }
                return _closeCmd;
            }
        }
        // DoCloseView  is an Action that is player the method to close the view... 
        public System.Action DoCloseView;



        private ICommand _closeCmd;

        // public methods -------------------------------------------------------------------------
        public DlgAboutVM(DataModelDef.MelrivoSoftware soft)
        {
            _software = soft;
            Init();
        }

        // private methods ------------------------------------------------------------------------
        private bool CanDoClose()
        {
            return true;
        }

        private void DoClose()
        {
            Cleanup();
            // The result is stored before the close action runs, so code reading DlgResult once
            // the view has closed sees OK. Because of the ?. operator, an unassigned DoCloseView
            // makes closing a no-op for the view.
            _dlgResult = CommonDlgResult.OK;

            // invoke the action here to close the view imediatly!
            DoCloseView?.Invoke();
        }

        void Init()
        {
        }

        void Cleanup()
        {
        }

        // private data members  ------------------------------------------------------------------
        private CommonDlgResult _dlgResult = CommonDlgResult.NONE;
        /// <summary>
        /// Set once in the constructor and read only by Software.
        /// </summary>
        DataModelDef.MelrivoSoftware _software;
    }

}
