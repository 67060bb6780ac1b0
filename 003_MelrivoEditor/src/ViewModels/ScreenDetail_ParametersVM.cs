/*
 * Parameters panel for one screen. It shows the screen's name and renames it through an input
 * prompt, checks the new name against the application's other screens, saves the screen through
 * the repository, and then reports the new name through the ScreenNameChanged callback.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenDetail_ParametersVM : ContentBaseVM
    {
        private Application _application;
        private Screen _screen;

        private ICommand _editScreenNameCmd;
        /// <summary>
        /// Callback given at construction, called with the new name after each successful rename.
        /// </summary>
        public Action<string> ScreenNameChanged;

        public ScreenDetail_ParametersVM(Application application, Screen screen, Action<string> screenNameChanged)
        {
            _application = application;
            _screen = screen;
            ScreenNameChanged = screenNameChanged;
        }

        public ICommand EditScreenNameCmd
        {
            get
            {
                if (_editScreenNameCmd == null)
                {
                    _editScreenNameCmd = new RelayCommand(
                        (param) => DoEditScreenName(),
                        (param) => CanDoEditScreenName()
                    );
                }
                return _editScreenNameCmd;
            }
        }

        public string ScreenName
        {
            get { return _screen.Name; }
            set
            {
                _screen.Name = value;
                // Setting this property changes only the model object and notifies the binding; it
                // does not save.
                RaisePropertyChanged("ScreenName");
            }
        }

        private bool CanDoEditScreenName()
        {
            return true;
        }

        /// <summary>
        /// Cancelled prompt changes nothing; blank names and names of another screen of the
        /// application are rejected with an error.
        /// </summary>
        private void DoEditScreenName()
        {
            string newName;
            if (AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText("Question", "screen name:", this.ScreenName, out newName) != CommonDlgResult.Ok)
            { return; }

            if (string.IsNullOrWhiteSpace(newName))
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the screen name is wrong!");
            }
            else if (AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.EditMgr.FindScreenByName(_application, newName) is Screen usedBy && usedBy.Id != _screen.Id)
            {
                AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Error", "the screen name is already used by another screen!");
            }
            else
            {
                // Also reached when the lookup finds no screen or finds this screen itself (same
                // Id). For example, re-entering the current name saves the screen again.
                _screen.Name = newName;
                AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.EditMgr.UpdateScreen(_screen);
                // Assigned again through the property so bound views get the change notification;
                // the callback then runs with the new name.
                this.ScreenName = newName;
                ScreenNameChanged?.Invoke(this.ScreenName);
            }
        }
    }
}
