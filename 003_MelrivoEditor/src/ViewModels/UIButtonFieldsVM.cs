/*
 * Field view model for a button, holding only a plain text property that raises no change notice.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class UIButtonFieldsVM : UIComponentFieldsBaseVM
    {
        public string text { get; set; }
    }
}
