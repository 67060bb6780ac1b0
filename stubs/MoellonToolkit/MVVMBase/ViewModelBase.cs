// Stand-in for MoellonToolkit: written from its callers in this repository.
using System.ComponentModel;

namespace MoellonToolkit.MVVMBase
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the bindings of the views.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
        }
    }
}
