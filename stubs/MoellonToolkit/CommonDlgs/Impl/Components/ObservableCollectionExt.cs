// Stand-in for MoellonToolkit: written from its callers in this repository.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace MoellonToolkit.CommonDlgs.Impl.Components
{
    /// <summary>
    /// An observable collection whose views can be told to read it again at once.
    /// </summary>
    public class ObservableCollectionExt<T> : ObservableCollection<T>
    {
        public void RaiseCollectionChanges()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
