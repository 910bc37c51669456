using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class BindableCollectionRangeExtensions
    {
        /// <summary>
        /// Replaces the whole content of the collection with the given items.
        /// </summary>
        public static void AddRangeWithClear<T>(this BindableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            collection.AddRange(items ?? Array.Empty<T>());
        }
    }
}
