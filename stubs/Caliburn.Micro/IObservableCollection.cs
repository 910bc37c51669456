// Stands in for Caliburn.Micro's IObservableCollection<T>: a list that raises change notifications and
// takes items in ranges.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Caliburn.Micro
{
    public interface IObservableCollection<T> : IList<T>, INotifyPropertyChangedEx, INotifyCollectionChanged
    {
        void AddRange(IEnumerable<T> items);

        void RemoveRange(IEnumerable<T> items);
    }
}
