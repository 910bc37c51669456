/*
 * Fact recording that a direct cost schedule item was re-inserted, pairing the re-insert model
 * that describes the operation with the resulting item.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemReInserted : ProjectRelatedFact
    {
        public DirectCostScheduleItemReInserted(Guid projectId, DirectCostScheduleItemReInsertModel
                directCostScheduleItemReInsertModel, IDirectCostScheduleItem directCostScheduleItem) : base(projectId)
        {
            DirectCostScheduleItemReInsertModel = directCostScheduleItemReInsertModel;
            DirectCostScheduleItem = directCostScheduleItem;
        }

        /// <summary>
        /// The model and the item are both stored by reference as given, and neither is checked for
        /// null.
        /// </summary>
        public DirectCostScheduleItemReInsertModel DirectCostScheduleItemReInsertModel { get; set; }

        public IDirectCostScheduleItem DirectCostScheduleItem { get; set; }
    }
}
