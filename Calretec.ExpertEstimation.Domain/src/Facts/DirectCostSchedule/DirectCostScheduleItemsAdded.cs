/*
 * Fact listing the direct items added under one scope reference in a project.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemsAdded : ProjectRelatedFact
    {
        public DirectCostScheduleItemsAdded(Guid projectId, Guid scopeReferenceId, IEnumerable<IDirectCostScheduleItem> addedItems) : base(projectId)
        {
            ScopeReferenceId = scopeReferenceId;
            AddedItems = addedItems;
        }

        public Guid ScopeReferenceId { get; set; }

        /// <summary>
        /// Held as an IEnumerable, so a lazy sequence passed in is evaluated afresh each time a
        /// handler enumerates it.
        /// </summary>
        public IEnumerable<IDirectCostScheduleItem> AddedItems { get; set; }
    }
}
