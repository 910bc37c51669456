/*
 * Detaches removed direct cost schedule items from spread groups. It works on the project's spread
 * groups projection, loaded for write through the unit of work.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.ItemsGetDeleted
{
    public class RemoveTheItemsFromAnySpreadGroups : EventHandlerBase, IHandle<DirectCostScheduleItemsRemoved>
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;

        public RemoveTheItemsFromAnySpreadGroups(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository) : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
        }

        public void Handle(DirectCostScheduleItemsRemoved fact)
        {
            // Loaded once and shared by every item in the loop.
            var spreadGroupsProjection = _spreadGroupsRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            foreach (var directCostScheduleItem in fact.Items)
            {
                // Only the first group whose assigned ids contain the item is changed; an item in
                // no group gives null, and the call below is skipped.
                var assignedSpreadGroup = spreadGroupsProjection
                    .Items.FirstOrDefault(sg => sg.AssignedDirectCostScheduleIds.Contains(directCostScheduleItem.Id));

                assignedSpreadGroup?.RemoveDirectCostScheduleIdIfItIsAssigned(directCostScheduleItem.Id);
            }
        }
    }
}
