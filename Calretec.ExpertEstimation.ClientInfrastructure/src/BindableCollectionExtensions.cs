/*
 * Helpers for BindableCollectionEx: a guarded array copy that logs and returns null when
 * enumeration throws, wrappers that run an update with notifications off and optionally refresh
 * afterward, and an in-place sort by UniqueId.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.ComponentModel;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{

    public static class BindableCollectionExtensions
    {
        /// <summary>
        /// Converts a BindableCollectionEx to an array.
        /// </summary>
        public static T[] ToArrayEx<T>(this BindableCollectionEx<T> collection, string collectionName) where T : INotifyPropertyChanged
        {
            T[] collectionArray = null;
            try
            {
                collectionArray = collection.ToArray();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning("{collectionName} encountered an error when converting selected items to an Array (Count: {selectedItemCount}, Error: {error})",
                    collectionName, collection.Count, ex.Message);
            }
            // Null when the copy threw, so callers must check for it.
            return collectionArray;
        }

        public static void UpdateWithoutNotifying<T>(this BindableCollectionEx<T> collection, Action<BindableCollectionEx<T>> applyAction) where T : INotifyPropertyChanged
        {
            collection.ExecuteWithoutNotification(() => applyAction(collection));
        }

        public static void UpdateThenRefresh<T>(this BindableCollectionEx<T> collection, Action<BindableCollectionEx<T>> applyAction) where T : INotifyPropertyChanged
        {
            collection.UpdateWithoutNotifying(applyAction);
            // Refresh raises a reset after the silent update, so bound views catch up in one step.
            collection.Refresh();
        }

        public static void SortActivities<T>(this BindableCollectionEx<T> collection) where T : INotifyPropertyChanged, IHaveUniqueId
        {
            if (collection.IsNullOrEmpty())
                return;

            // Insertion sort using Move, so each swap raises a Move notification and equal ids
            // keep their order; e.g. ids [3,1,2] become [1,3,2] after i=1, then [1,2,3] after i=2.
            for (int i = 1; i < collection.Count; i++)
            {
                var j = i;
                while (j > 0 && collection[j].UniqueId < collection[j - 1].UniqueId)
                {
                    collection.Move(j, j - 1);
                    j--;
                }
            }
        }
    }
}
