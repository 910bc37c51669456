/*
 * Fact listing the direct items removed from a project in one operation.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemsRemoved : ProjectRelatedFact
    {
        public DirectCostScheduleItemsRemoved(Guid projectId, IDirectCostScheduleItem[] items) : base(projectId)
        {
            Items = items;
        }

        #region Properties

        /// <summary>
        /// The protected setter lets a subclass replace the array after construction.
        /// </summary>
        public IDirectCostScheduleItem[] Items { get; protected set; }

        #endregion
    }
}
