/*
 * Pushes spreadsheet values into the managed defines of overhead cost estimates. All overhead cost
 * estimates for the project are loaded once for write. The elements are grouped by CostEstimateId,
 * and each group is synced through the base class's cost-estimate context with the overhead area
 * and schedule calculation type. The define names returned by that sync mark elements successful.
 * Any success flags the estimate as changed and queues the recalculation.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    /// <summary>
    /// Applies spreadsheet values to the managed defines of overhead cost cost estimates, marking each
    /// element that took its value and queuing a recalculation of the overhead cost schedule.
    /// </summary>
    public class SyncOverheadCostManagedDefinesDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncOverheadCostManagedDefinesDomainService
    {
        private readonly IOverheadCostEstimateAggregateRepository _overheadCostEstimateAggregateRepository;

        public SyncOverheadCostManagedDefinesDomainService(IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IProjectAttachmentRepository projectAttachmentRepository,
            IUnitOfWork unitOfWork)
            : base(projectAttachmentRepository, unitOfWork)
        {
            _overheadCostEstimateAggregateRepository = overheadCostEstimateAggregateRepository;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Nothing to apply, so the cost estimates are not loaded for write.
            if (context.OverheadCostItemElements.IsNullOrEmpty())
            {
                return;
            }

            var costEstimates = _overheadCostEstimateAggregateRepository.GetForWrite(context.ProjectId, UnitOfWork);

            // Grouping by cost estimate lets all names of one estimate be synced in a single call.
            foreach (var grouping in context.OverheadCostItemElements.GroupBy(e => e.CostEstimateId))
            {
                // The lock is checked against the cost estimate Id before the lookup. A locked Id
                // that is also missing from the loaded estimates therefore gives a warning, not an
                // error.
                if (context.ProjectLocks.Any(pl => pl.RecordId == grouping.Key))
                {
                    context.Warnings.Add("Overhead Cost Estimate with Id " + grouping.Key + " is currently locked.");
                    continue;
                }

                if (!costEstimates.ItemsById.TryGetValue(grouping.Key, out var costEstimate))
                {
                    // A missing cost estimate is an error rather than a warning.
                    context.Errors.Add($"Cost Estimate with Id {grouping.Key} was not found.");
                    continue;
                }

                var syncCostEstimateContext = CreateSyncCostEstimateContext(context.ProjectId,
                    costEstimate,
                    grouping.Select(e => e.ManagedDefineName).ToArray(),
                    ManagedDefinesArea.OverheadCostItemCostEstimate,
                    ScheduledCalculationType.OverheadCostSchedule,
                    context.Warnings);
                var syncedDefineNames = SyncCostEstimateManagedDefines(syncCostEstimateContext).ToArray();

                // Elements are matched by define name, so every element with a synced name is
                // marked, duplicates included.
                foreach (var element in grouping.Where(e => syncedDefineNames.Contains(e.ManagedDefineName)))
                {
                    element.Success = true;
                }

                // Groups in which nothing synced raise no ShardChanged and schedule no
                // calculation.
                if (grouping.Any(e => e.Success))
                {
                    DomainFacts.Raise(new ShardChanged(costEstimate));
                    context.ScheduledCalculationTypes.Add(syncCostEstimateContext.ScheduledCalculationType);
                }
            }
        }
    }
}
