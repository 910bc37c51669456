using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Holds the query services for an EffectiveParent.
    /// </summary>
    public class EffectiveParentQueryDomainService : DomainService, IEffectiveParentQueryDomainService
    {
        /// <summary>
        /// Gets the effective parent id from the <paramref name="itemLookup"/>.
        /// </summary>
        /// <typeparam name="TCostScheduleItem">The type of the generic cost schedule item.</typeparam>
        /// <param name="parentId">The parent id.</param>
        /// <param name="itemLookup">The item lookup.</param>
        /// <returns>Effective id</returns>
        /// <exception cref="System.ArgumentNullException">itemLookup</exception>
        /// <exception cref="Calretec.ExpertEstimation.Exceptions.ExpertEstimationException">The parent id does not exist in the item lookup.</exception>
        public Guid GetId<TCostScheduleItem>(Guid parentId, IDictionary<Guid, TCostScheduleItem> itemLookup)
            where TCostScheduleItem : ICostScheduleItem
        {
            if (itemLookup == null)
            {
                throw new ArgumentNullException(nameof(itemLookup));
            }

            // An empty parent id means the chain has reached the top, so the empty id is returned
            // rather than looked up.
            if (parentId == Guid.Empty)
            {
                return Guid.Empty;
            }

            // A parent id missing from the lookup is treated as an error rather than as the top of
            // the chain.
            if (!itemLookup.TryGetValue(parentId, out var item))
            {
                throw new ExpertEstimationException("Could not retrieve Effective Parent Id as the ParentId [{0}] could does not exist.".FormatWith(parentId));
            }

            // Sub items are never returned as a parent; the walk keeps climbing through their
            // parents until an item of another mode is found. A cycle of sub items would recurse
            // without end.
            if (item.Mode == CostScheduleItemMode.TextOnly)
            {
                return this.GetId(item.ParentId, itemLookup);
            }

            return parentId;
        }
    }
}
