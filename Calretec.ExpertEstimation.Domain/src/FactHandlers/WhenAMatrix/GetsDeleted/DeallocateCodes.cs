/*
 * Removes every link from the project's codes to the templates of the deleted matrices, so that no
 * code still points at a matrix that no longer exists. The handler loads the project's code sets
 * for writing through the shared unit of work. It then strips, from each code, both the matrix
 * template ids and the template cost estimate lines of the deleted matrices.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsDeleted
{
    public class DeallocateCodes : EventHandlerBase, IHandle<MatrixesDeleted>
    {
        readonly ICodeSetRepository _codeSetRepository;

        public DeallocateCodes(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(MatrixesDeleted fact)
        {
            // Maps each deleted matrix id to its template ids; for example, matrix A with
            // templates t1 and t2 gives A → {t1, t2}.
            var removedIds = fact.Matrixes.ToDictionaryWithCapacity(matrix => matrix.Id, matrix => matrix.MatrixCostEstimateTemplateList.Items.Select(template => template.Id));
            var projectCodeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            foreach (var codeSet in projectCodeSets.Items)
            {
                foreach (var code in codeSet.Items)
                {
                    foreach (var matrixId in removedIds.Keys)
                    {
                        // With A → {t1, t2} and B → {t3}, each code gets
                        // RemoveMatrixTemplateId(A,t1), (A,t2) and (B,t3).
                        foreach (var matrixTemplateId in removedIds[matrixId])
                        {
                            code.RemoveMatrixTemplateId(matrixId, matrixTemplateId);
                        }
                    }
                    // ToArray takes a snapshot of the matching lines before any removal, so
                    // removing a line doesn't change the sequence still being walked.
                    var relevantTemplates = code.MatrixTemplateCostEstimateLines.Where(a => removedIds.ContainsKey(a.MatrixId)).ToArray();
                    foreach (var matrixTemplate in relevantTemplates)
                    {
                        code.RemoveMatrixTemplateCostScheduleEstimateLine(matrixTemplate.MatrixId, matrixTemplate.MatrixTemplateId, matrixTemplate.EstimateLineId);
                    }
                }
            }
        }
    }
}
