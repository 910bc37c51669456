/*
 * Reacts to an EstimatedCostsResultsCalculated fact by reporting how every calculated matrix item
 * in the project is used in the project. It reads the project's matrix calculation results and
 * estimated costs, and turns each item result of each matrix into one DTO through the
 * use-in-project DTO service. It then queues a single MatrixItemUseInProjectCalculatedMessage
 * holding all of those DTOs.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class QueueMatrixItemUsageMessageToClient
        : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IUseInProjectDtoDomainService _useInProjectDtoDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public QueueMatrixItemUsageMessageToClient(
            IUnitOfWork unitOfWork, 
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository, 
            IUseInProjectDtoDomainService useInProjectDtoDomainService,
            IEstimatedCostsRepository estimatedCostsRepository)
            : base(unitOfWork)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _useInProjectDtoDomainService = useInProjectDtoDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            var matrixCalculationResults = _matricesCalculationResultsRepository.GetForRead(fact.ProjectId);
            // Loaded once before the query and passed to every ToDto call, so the repository is
            // read a single time per fact rather than once per item.
            var estimatedCosts = _estimatedCostsRepository.GetForRead(fact.ProjectId);
            // SelectMany flattens matrices into their item results: two matrices with three and
            // two results give five DTOs, each identified by matrix name plus item name. The query
            // is lazy and only runs at ToArray below.
            var items = matrixCalculationResults.ItemsById.Values
                .SelectMany(matrixResult =>
                    matrixResult.Results.Select(matrixItemResult =>
                        _useInProjectDtoDomainService.ToDto(
                            fact.ProjectId, 
                            new Dtos.Matrices.MatrixItemIdentifier(matrixResult.MatrixName, matrixItemResult.MatrixItemName), 
                            matrixItemResult.CalculatedRate,
                            estimatedCosts)));

            var message = new MatrixItemUseInProjectCalculatedMessage(fact.ProjectId, items.ToArray());
            UnitOfWork.QueueMessage(message);
        }
    }
}
