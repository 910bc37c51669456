/*
 * When a matrix cost estimate template is updated, loads the project's code sets through the
 * current unit of work. It hands them, with the updated template, to a helper that removes
 * orphaned cost estimate line allocations for that matrix template.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.CostEstimateTemplateGetsUpdated
{
    public class RemoveOrphanedCodeAllocations: EventHandlerBase, IHandle<MatrixCostEstimateTemplateUpdated>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public RemoveOrphanedCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(MatrixCostEstimateTemplateUpdated fact)
        {
            // GetForWrite is given the current UnitOfWork, not a plain read, so the code sets
            // belong to the same unit of work as the rest of this fact's handling.
            var codeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // All of the project's code sets are passed together as one array snapshot of Items.
            OrphanedCostEstimateLineCodeAllocationRemovalHelper.RemoveOrphanedMatrixTemplateCostEstimateLineAllocationsForCodeSets(fact.ProjectId, codeSets.Items.ToArray(), fact.CostEstimateTemplate);
        }
    }
}
