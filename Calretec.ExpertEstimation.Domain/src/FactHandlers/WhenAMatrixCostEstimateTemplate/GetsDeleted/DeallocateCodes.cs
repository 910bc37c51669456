/*
 * Detaches deleted matrix cost estimate templates from every code in the project's code sets. It
 * removes both the references to each template's id and the cost estimate line allocations made to
 * those templates.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.GetsDeleted
{
    public class DeallocateCodes :
        EventHandlerBase,
        IHandle<MatrixCostEstimateTemplatesDeleted>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public DeallocateCodes(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository
        ) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(MatrixCostEstimateTemplatesDeleted fact)
        {
            // Code sets are loaded with GetForWrite through the shared UnitOfWork, and the codes
            // are changed in place.
            foreach (var codeSet in _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork).Items)
            {
                foreach (var code in codeSet.Items)
                {
                    foreach (var template in fact.DeletedMatrixCostEstimateTemplates)
                    {
                        code.RemoveMatrixTemplateId(template.MatrixId, template.Id);
                    }

                    // An allocation matches only when both its MatrixId and its template id equal
                    // those of a deleted template, so deleting template 7 in matrix A leaves an
                    // allocation to template 7 in matrix B alone. ToArray takes the matches as a
                    // snapshot before the removal calls run.
                    foreach (var allocation in code.MatrixTemplateCostEstimateLines.Where(a => fact.DeletedMatrixCostEstimateTemplates.Any(template => template.MatrixId == a.MatrixId && template.Id == a.MatrixTemplateId)).ToArray())
                    {
                        code.RemoveMatrixTemplateCostScheduleEstimateLine(allocation.MatrixId, allocation.MatrixTemplateId, allocation.EstimateLineId);
                    }
                }
            }
        }
    }
}
