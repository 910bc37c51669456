/*
 * Pushes spreadsheet values into the managed defines of each quoter's independent cost estimate
 * within quotation comparisons. The comparisons come from the quotation comparison controller
 * service, not a repository, loaded for write under this service's unit of work. Elements are
 * grouped by comparison and quoter pair. Each group needs a found quoter and an unlocked
 * comparison before its names go to the shared cost-estimate sync. Elements whose names come back
 * are marked successful, and any success queues the QuotationComparisons calculation.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    /// <summary>
    /// Applies spreadsheet values to the managed defines of quoters' independent cost estimates,
    /// marking each element that took its value and queuing a quotation comparison recalculation.
    /// The controller service saves the comparisons it loaded for write.
    /// </summary>
    public class SyncQuotationComparisonManagedDefinesDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncQuotationComparisonManagedDefinesDomainService
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

        public SyncQuotationComparisonManagedDefinesDomainService(IQuotationComparisonControllerService quotationComparisonControllerService,
            IProjectAttachmentRepository projectAttachmentRepository,
            IUnitOfWork unitOfWork)
            : base(projectAttachmentRepository, unitOfWork)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Nothing to apply, so the comparisons are not loaded for write.
            if (context.QuotationComparisonCostEstimateElements.IsNullOrEmpty())
            {
                return;
            }

            var quotationComparisons = _quotationComparisonControllerService.GetForWrite(context.ProjectId, UnitOfWork);

            // The anonymous-type key compares by value. Elements for the same quoter in the same
            // comparison share one sync call.
            foreach (var grouping in context.QuotationComparisonCostEstimateElements.GroupBy(e => new { e.QuotationComparisonId, e.QuoterId }))
            {
                var comparison = quotationComparisons.FirstOrDefault(c => c.Id == grouping.Key.QuotationComparisonId);
                // The null-conditional call folds a missing comparison and a missing quoter into
                // one case. Both report the same error, which names only the quoter Id.
                var quoter = comparison?.QuoterList.Quoters.FirstOrDefault(q => q.Id == grouping.Key.QuoterId);
                if (quoter == null)
                {
                    context.Errors.Add($"Quotation Comparison Quoter with Id {grouping.Key.QuoterId} was not found.");
                    continue;
                }

                // Reaching this line means the quoter was found, so the comparison is not null.
                // The lock is matched against the comparison's own Id.
                if (context.ProjectLocks.Any(pl => pl.RecordId == comparison.Id))
                {
                    context.Warnings.Add("Quotation Comparison '" + comparison.Name + "' is currently locked.");
                    continue;
                }

                // The values go into the quoter's independent cost estimate, not a cost estimate
                // on the comparison itself.
                var syncCostEstimateContext = CreateSyncCostEstimateContext(context.ProjectId,
                    quoter.IndependentCostEstimate,
                    grouping.Select(e => e.ManagedDefineName).ToArray(),
                    ManagedDefinesArea.QuotationComparisonCostEstimate,
                    ScheduledCalculationType.QuotationComparisons,
                    context.Warnings);
                var syncedDefineNames = SyncCostEstimateManagedDefines(syncCostEstimateContext).ToArray();

                foreach (var element in grouping.Where(e => syncedDefineNames.Contains(e.ManagedDefineName)))
                {
                    element.Success = true;
                }

                // Unlike the matrix and overhead cost services, no ShardChanged fact is raised
                // here. Only the calculation type is queued.
                if (grouping.Any(e => e.Success))
                {
                    context.ScheduledCalculationTypes.Add(syncCostEstimateContext.ScheduledCalculationType);
                }
            }
        }
    }
}
