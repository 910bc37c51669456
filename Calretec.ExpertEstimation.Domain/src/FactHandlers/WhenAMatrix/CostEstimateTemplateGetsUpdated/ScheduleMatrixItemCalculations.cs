/*
 * When a cost estimate template is updated, finds every matrix item based on it across all
 * matrices of the project. It schedules one matrix item calculation per matrix that has such
 * items, listing only those item ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.CostEstimateTemplateGetsUpdated
{
    public class ScheduleMatrixItemCalculations : EventHandlerBase, IHandle<MatrixCostEstimateTemplateUpdated>
    {
        private readonly IMatricesRepository _matricesRepository;

        public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository)
            : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public void Handle(MatrixCostEstimateTemplateUpdated fact)
        {
            // Every matrix in the project is read, since items based on the template may sit in
            // any matrix.
            var matrices = _matricesRepository.GetForRead(fact.ProjectId, false);

            foreach (var matrix in matrices.ItemsById.Values)
            {
                // E.g. matrix M1 has items a, b on template T and c on U, and M2 has only d on U.
                // Updating T yields [a, b] for M1 and an empty array for M2.
                var matrixItemIdsBasedOnThisTemplate = matrix.MatrixItemList.Items.Where(mi => mi.MatrixCostEstimateTemplateId == fact.CostEstimateTemplate.Id).Select(mi => mi.Id).ToArray();

                // Matrices with no matching items are skipped, so in the example only M1 gets a
                // scheduled calculation.
                if (matrixItemIdsBasedOnThisTemplate.Any())
                {
                    UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, matrix.Id, matrixItemIdsBasedOnThisTemplate, false);
                }
            }
        }
    }
}
