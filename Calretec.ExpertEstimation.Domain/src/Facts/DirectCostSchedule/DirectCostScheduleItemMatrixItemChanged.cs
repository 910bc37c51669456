/*
 * Fact recording that a direct item was linked to a different matrix item, keeping the item and
 * the previous matrix item identifier.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemMatrixItemChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemMatrixItemChanged(Guid projectId, IDirectCostScheduleItem item,
            MatrixItemIdentifier previousValue) : 
            base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        /// <summary>
        /// Stored as a MatrixItemIdentifier from the Dtos namespace rather than as a bare id.
        /// </summary>
        public MatrixItemIdentifier PreviousValue { get; set; }
    }
}
