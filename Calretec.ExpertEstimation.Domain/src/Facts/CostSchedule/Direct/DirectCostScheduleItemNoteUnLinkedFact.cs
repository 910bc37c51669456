/*
 * Records, by id, a note unlinked from a direct cost schedule item in a project; it holds ids
 * only, not the objects.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemNoteUnLinkedFact : ProjectRelatedFact
    {
        public DirectCostScheduleItemNoteUnLinkedFact(Guid projectId, Guid directItemId, Guid itemNoteId) : base(projectId)
        {
            DirectItemId = directItemId;
            ItemNoteId = itemNoteId;
        }

        public Guid DirectItemId { get; set; }
        public Guid ItemNoteId { get; set; }
    }
}
