/*
 * Property change arguments that also carry the item that changed, so one collection-level handler
 * can tell which item raised it.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public class NotifyCollectionItemChangeEventArgs<T> : PropertyChangedEventArgs where T : INotifyPropertyChanged
    {

        public T Item { get; set; }

        public NotifyCollectionItemChangeEventArgs(T item, string propertyName)
            : base(propertyName)
        {
            Item = item;
        }
    }
}
