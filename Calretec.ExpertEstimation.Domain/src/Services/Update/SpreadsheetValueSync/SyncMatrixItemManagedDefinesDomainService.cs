/*
 * Pushes spreadsheet values into the managed defines of matrix cost estimate templates. The
 * matrices are loaded once for write, and the context's elements are split into one group per
 * matrix and template pair. Each group is checked in turn for its matrix, its template and the
 * template-list lock. A check that fails skips that group: a missing matrix or template is an
 * error, and a lock is a warning. The group's define names are then handed to the shared
 * cost-estimate sync in the base class. That sync returns the names it applied, which decide which
 * elements succeed and whether the matrix is flagged as changed.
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
    /// Applies spreadsheet values to the managed defines of matrix cost estimate templates, marking
    /// each element that took its value and queuing a matrix item recalculation.
    /// </summary>
    public class SyncMatrixItemManagedDefinesDomainService : SyncElementSpreadsheetValueDomainServiceBase, ISyncMatrixItemManagedDefinesDomainService
    {
        private readonly IMatricesRepository _matricesRepository;

        public SyncMatrixItemManagedDefinesDomainService(IMatricesRepository matricesRepository,
            IProjectAttachmentRepository projectAttachmentRepository,
            IUnitOfWork unitOfWork)
            : base(projectAttachmentRepository, unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Nothing to apply, so the matrices are not loaded for write.
            if (context.MatrixItemTemplateElements.IsNullOrEmpty())
            {
                return;
            }

            var matrices = _matricesRepository.GetForWrite(context.ProjectId, UnitOfWork);

            // The anonymous-type key compares by value. Three elements naming template T of matrix
            // M therefore form one group and lead to one sync call with three names.
            foreach (var grouping in context.MatrixItemTemplateElements.GroupBy(e => new { e.MatrixId, e.MatrixTemplateId }))
            {
                if (!matrices.ItemsById.TryGetValue(grouping.Key.MatrixId, out var matrix))
                {
                    // Unlike a lock, a missing matrix or template is recorded in Errors, not
                    // Warnings.
                    context.Errors.Add($"Matrix with Id {grouping.Key.MatrixId} was not found.");
                    continue;
                }

                var matrixTemplate = matrix.GetTemplate(grouping.Key.MatrixTemplateId, false);
                if (matrixTemplate == null)
                {
                    context.Errors.Add($"Matrix Cost Estimate Template with Id {grouping.Key.MatrixTemplateId} was not found.");
                    continue;
                }

                // The lock is held on the matrix's whole template list.
                if (context.ProjectLocks.Any(pl => pl.RecordId == matrix.MatrixCostEstimateTemplateList.LockId))
                {
                    context.Warnings.Add("Matrix '" + matrix.Name + "' Cost Estimate Templates are currently locked.");
                    continue;
                }

                // Passing context.Warnings lets the shared sync add its messages to the same list
                // the caller reads.
                var syncCostEstimateContext = CreateSyncCostEstimateContext(context.ProjectId,
                    matrixTemplate.CostEstimate,
                    grouping.Select(e => e.ManagedDefineName).ToArray(),
                    ManagedDefinesArea.MatrixItemCostEstimate,
                    ScheduledCalculationType.MatrixItems,
                    context.Warnings);
                var syncedDefineNames = SyncCostEstimateManagedDefines(syncCostEstimateContext).ToArray();

                // Elements are matched to synced results by define name, so duplicate names in a
                // group are all marked.
                foreach (var element in grouping.Where(e => syncedDefineNames.Contains(e.ManagedDefineName)))
                {
                    element.Success = true;
                }

                // ShardChanged and the MatrixItems recalculation are added only for groups with at
                // least one successful element.
                if (grouping.Any(e => e.Success))
                {
                    DomainFacts.Raise(new ShardChanged(matrix));
                    context.ScheduledCalculationTypes.Add(syncCostEstimateContext.ScheduledCalculationType);
                }
            }
        }
    }
}
