/*
 * Clears the quoted flag on cost schedule items that were linked to removed comparisons. It
 * gathers the linked cost schedule item ids from the items of every removed comparison. It then
 * loads the project's direct cost schedule for writing under the unit of work, updates each
 * matching item and raises ShardChanged for it.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsRemoved
{
    public class UpdateTheCostScheduleItems : EventHandlerBase, IHandle<SubcontractorComparisonsRemoved>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public UpdateTheCostScheduleItems(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Handle(SubcontractorComparisonsRemoved fact)
        {
            // Ids from all removed comparisons are flattened into one array, and duplicates are
            // kept.
            var quotedOrderedItemIds = fact.SubcontractorComparisons
                .SelectMany(c => c.Items)
                .Select(i => i.CostScheduleItemId)
                .ToArray();

            // With no linked items the handler returns before the schedule is loaded for writing.
            if (!quotedOrderedItemIds.Any())
            {
                return;
            }

            var costScheduleItemsById = _directCostScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork).ItemsById;

            // The matches are materialised with ToArray before the loop changes them.
            foreach (var costScheduleItem in costScheduleItemsById.TryGetMany(quotedOrderedItemIds).ToArray())
            {
                costScheduleItem.SetIsQuoted(fact.ProjectId, false);

                // Each updated item raises its own ShardChanged fact.
                DomainFacts.Raise(new ShardChanged(costScheduleItem));
            }

        }

    }
}
