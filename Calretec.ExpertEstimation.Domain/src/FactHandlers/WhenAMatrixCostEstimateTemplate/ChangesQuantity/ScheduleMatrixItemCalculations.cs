/*
 * After a template quantity change, finds the items in each matrix of the project that use that
 * template and schedules a matrix item calculation limited to those items. It reads the matrices
 * through the repository only, and matrices with no such item get nothing scheduled.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixCostEstimateTemplate.ChangesQuantity {
  public class ScheduleMatrixItemCalculations : EventHandlerBase,
                                                IHandle<MatrixCostEstimateTemplateQuantityChanged>,
                                                IHandleFacts {
    private readonly IMatricesRepository _matricesRepository;

    
    public ScheduleMatrixItemCalculations(IUnitOfWork unitOfWork, IMatricesRepository matricesRepository) : base(unitOfWork) {
      _matricesRepository = matricesRepository;
    }


    public void Handle(MatrixCostEstimateTemplateQuantityChanged fact) {
      // Loaded for read only, as this handler never changes the matrices.
      var matricesRoot = _matricesRepository.GetForRead(fact.ProjectId);

      // Every matrix is searched, because the fact names the template but not the matrices that
      // use it.
      foreach (var matrix in matricesRoot.ItemsById.Values) {
        var matrixItemIds = matrix.MatrixItemList.Items
                                  .Where(mi => mi.MatrixCostEstimateTemplateId == fact.Template.Id)
                                  .Select(mi => mi.Id)
                                  .ToArray();

        // Skips matrices with no matching item, so a template used in 2 of 5 matrices leads to 2
        // scheduled calculations.
        if (matrixItemIds.Any()) {
          UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, matrix.Id, matrixItemIds);
        }
      }
    }
  }
}
