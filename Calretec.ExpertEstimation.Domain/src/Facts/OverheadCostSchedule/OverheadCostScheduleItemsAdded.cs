/*
 * Records overhead cost schedule items added under a scope reference id. The items are kept as a
 * raw IEnumerable and are not copied into a list.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemsAdded : ProjectRelatedFact
    {
        public OverheadCostScheduleItemsAdded(Guid projectId, IEnumerable<IOverheadCostScheduleItem> addedItems, Guid scopeReferenceId) : base(projectId)
        {
            AddedItems = addedItems;
            ScopeReferenceId = scopeReferenceId;
        }

        /// <summary>
        /// If the caller passes a lazy sequence, it runs again every time this property is
        /// enumerated.
        /// </summary>
        public IEnumerable<IOverheadCostScheduleItem> AddedItems { get; set; }
        public Guid ScopeReferenceId { get; set; }
    }
}
