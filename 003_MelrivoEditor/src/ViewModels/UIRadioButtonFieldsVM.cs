/*
 * Edits a radio button's text and checked state within a step. Both values are copied from the
 * component at construction and then served from fields. Each set updates the field, passes the
 * value on to the model and raises a change notice.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class UIRadioButtonFieldsVM : UIComponentFieldsBaseVM
    {
        #region Members of the class
        Step _step;

        string _text;
        bool? _isChecked;
        #endregion

        #region Constructors of the class
        public UIRadioButtonFieldsVM(Step step, UIRadioButton uiRadioButton)
        {
            _step = step;
            this.UIRadioButton = uiRadioButton;
            _text = uiRadioButton.Text;
            _isChecked = uiRadioButton.IsChecked;
        }
        #endregion

        #region Properties of the class
        public UIRadioButton UIRadioButton
        {
            get;
            set;
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                // Writes the component's text, then saves the whole step, on every set.
                this.UIRadioButton.Text = value;
                AppCtrlLocator.AppCtrl.EditorCore.PrirevelReposit.BinMgr.UpdateStep(_step);
                RaisePropertyChanged("Text");
            }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set {
                _isChecked = value;
                // The checked state goes to the editor core together with the step rather than
                // straight onto the component, and null is passed on as it is.
                SetIsChecked(_isChecked);
                RaisePropertyChanged("IsChecked");
            }
        }
        #endregion

        #region Methods of the class
        void SetIsChecked(bool? isChecked)
        {
            AppCtrlLocator.AppCtrl.EditorCore.SetIsChecked(_step, UIRadioButton, isChecked);
        }
        #endregion
    }
}
