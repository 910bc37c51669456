/*
 * Collects the overhead cost schedule items that were inserted, updated or removed, together with
 * an optional RenumberedFrom position. Merge folds several of these change sets into one.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Inventory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class OverheadCostScheduleChanges
    {
        public OverheadCostScheduleChanges()
        {
            Inserted = new List<IOverheadCostScheduleItem>();
            Updated = new List<IOverheadCostScheduleItem>();
            Removed = new List<IOverheadCostScheduleItem>();
        }

        public IList<IOverheadCostScheduleItem> Inserted { get; private set; }

        public IList<IOverheadCostScheduleItem> Updated { get; private set; }

        public IList<IOverheadCostScheduleItem> Removed { get; private set; }

        public int? RenumberedFrom { get; set; }
        /// <summary>
        /// Each list appends only the other's items not already present; Except also drops
        /// duplicates within the other's list. Because the lists merge independently, one item can
        /// land in both Inserted and Removed.
        /// </summary>
        public void Merge(OverheadCostScheduleChanges other)
        {
            Inserted.AddRange(other.Inserted.Except(Inserted));
            Updated.AddRange(other.Updated.Except(Updated));
            Removed.AddRange(other.Removed.Except(Removed));

            // Keeps the lower position. For example, 5 merged with 3 gives 3, null merged with 7
            // gives 7, and a null from the other leaves this value unchanged.
            if (other.RenumberedFrom.HasValue)
                this.RenumberedFrom = !this.RenumberedFrom.HasValue ? other.RenumberedFrom : Math.Min(this.RenumberedFrom.Value, other.RenumberedFrom.Value);
        }
    }
}
