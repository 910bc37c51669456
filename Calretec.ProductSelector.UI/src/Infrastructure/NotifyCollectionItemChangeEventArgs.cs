using System.ComponentModel;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    /// <summary>
    /// Adds a reference to the instance that invoked the event,
    /// for use on collections containing PropertyChangeNotifications
    /// </summary>
    public class NotifyCollectionItemChangeEventArgs<T> : PropertyChangedEventArgs where T : INotifyPropertyChanged
    {
        /// <summary>
        /// The item whose property changed, so a collection can forward the change together with
        /// its source.
        /// </summary>
        public T Item { get; set; }

        public NotifyCollectionItemChangeEventArgs(T item, string propertyName) : base(propertyName)
            => Item = item;
    }
}
