/*
 * Collects the direct cost schedule items inserted, updated and removed by an edit, plus the
 * lowest line from which renumbering began. Merge folds another change set into this one. It adds
 * only the items each list does not already hold and keeps the smaller renumbering start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class DirectCostScheduleChanges
    {
        public IList<IDirectCostScheduleItem> Inserted { get; private set; }
        public IList<IDirectCostScheduleItem> Updated { get; private set; }
        public IList<IDirectCostScheduleItem> Removed { get; private set; }

        /// <summary>
        /// Changes made below this line means that the summary 
        /// needs to be recalculated from this line
        /// </summary>
        public int? RenumberedFrom { get; set; }

        /// <summary>
        /// The lists start empty and are never replaced, only appended to.
        /// </summary>
        public DirectCostScheduleChanges()
        {
            Inserted = new List<IDirectCostScheduleItem>();
            Updated = new List<IDirectCostScheduleItem>();
            Removed = new List<IDirectCostScheduleItem>();
        }

        public void Merge(DirectCostScheduleChanges other)
        {
            // Except yields distinct items not already present under their default equality, so
            // repeats collapse. The lists are not reconciled with each other: an item can end up
            // in both Inserted and Removed.
            Inserted.AddRange(other.Inserted.Except(Inserted));
            Updated.AddRange(other.Updated.Except(Updated));
            Removed.AddRange(other.Removed.Except(Removed));
            // Keeps the earlier starting line. For example, 7 merged with 3 gives 3, null merged
            // with 5 gives 5, and a null in other leaves this value unchanged.
            if (other.RenumberedFrom.HasValue) RenumberedFrom = !RenumberedFrom.HasValue
                                                                    ? other.RenumberedFrom
                                                                    : Math.Min(RenumberedFrom.Value,
                                                                        other.RenumberedFrom.Value);
        }
    }
}
