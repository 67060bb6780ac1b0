/*
 * Empty abstract base that the component field view models derive from.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public abstract class UIComponentFieldsBaseVM : ViewModelBase
    {
    }
}
