/*
 * Schedules a recalculation of a matrix item whose cost estimate template changed, limited to that
 * one item.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesCostEstimateTemplate
{
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemCostEstimateTemplateChanged>
    {
        private readonly IMatricesRepository _matricesRepository;

        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork,
            IMatricesRepository matricesRepository
        ) : base(unitOfWork)
        {
            _matricesRepository = matricesRepository;
        }

        public void Handle(MatrixItemCostEstimateTemplateChanged fact)
        {
            // The owning matrix is found by searching every matrix in the project for the item id,
            // not by reading fact.MatrixId. First throws InvalidOperationException if no matrix
            // contains the item, and if several do, the first one enumerated is used.
            var matrix = _matricesRepository.GetForRead(fact.ProjectId)
                    .ItemsById.Values.First(m => m.MatrixItemList.Items.Any(mi => mi.Id == fact.MatrixItemId));
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, matrix.Id, new[] { fact.MatrixItemId });
        }
    }
}
