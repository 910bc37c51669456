// Stands in for the AddRange of the DevExpress ribbon group's item collection (not served): adds the
// items in order.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Ribbon
{
    public static class RibbonItemsExtensions
    {
        public static void AddRange<T>(this ObservableCollection<object> items, IEnumerable<T> range)
        {
            foreach (var item in range) items.Add(item);
        }
    }
}
