/*
 * Row for one screen chain model in a list; the name is copied once when the row is built and has
 * no setter outside the class.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
    public class ScreenChainModelInListVM : ViewModelBase
    {
        public ScreenChainModelInListVM(ScreenChainModel screenChainModel)
        {
            ScreenChainModel = screenChainModel;
            Name = screenChainModel.Name;
        }

        public ScreenChainModel ScreenChainModel
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }
    }
}
