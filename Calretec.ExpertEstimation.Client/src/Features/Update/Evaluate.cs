using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;

namespace Calretec.ExpertEstimation.Client.Features.Update
{
    /// <summary>
    /// Checks which of the items an update strategy got may have the field changed.
    /// </summary>
    public static class Evaluate
    {
        /// <summary>
        /// Gives the items that pass canUpdate; false (and a warning) when none of them does.
        /// Items that don't pass are left out of the update.
        /// </summary>
        public static bool CanUpdateField<TItem, TField>(IEnumerable<TItem> items, TField field, Func<TItem, bool> canUpdate, out TItem[] itemsToUpdate)
        {
            var allItems = (items ?? Enumerable.Empty<TItem>()).ToArray();
            itemsToUpdate = allItems.Where(canUpdate).ToArray();

            if (allItems.Length > 0 && itemsToUpdate.Length == 0)
            {
                Alert.OfWarning("Update Item", $"The {field} of the selected items cannot be changed.");
                return false;
            }

            return itemsToUpdate.Length > 0;
        }
    }
}
