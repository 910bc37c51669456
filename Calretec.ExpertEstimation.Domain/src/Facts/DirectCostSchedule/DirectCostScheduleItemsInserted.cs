/*
 * Fact listing direct items inserted into a project's schedule; unlike
 * DirectCostScheduleItemsAdded, it carries no scope reference id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemsInserted : ProjectRelatedFact
    {
        public DirectCostScheduleItemsInserted(Guid projectId, IEnumerable<IDirectCostScheduleItem> insertedItems) : 
            base(projectId)
        {
            InsertedItems = insertedItems;
        }

        /// <summary>
        /// The private setter means the sequence cannot be replaced once the fact is built.
        /// </summary>
        public IEnumerable<IDirectCostScheduleItem> InsertedItems { get; private set; }
    }
}
