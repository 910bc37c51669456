/*
 * Turns changed spread results into one message of item sell rates per matrix, queued for clients.
 * Handle returns early if the spread calculation has not been performed or there are no matrix
 * results. Otherwise it maps each matrix id to a DTO of that matrix's item sell rates and queues
 * the message on the unit of work.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SpreadResults;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadResults.Change
{
    public class QueueMatrixItemSellRateMessagesToClient : EventHandlerBase, IHandle<SpreadResultsChanged>
    {
        public QueueMatrixItemSellRateMessagesToClient(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(SpreadResultsChanged fact)
        {
            // The pending check is evaluated first, so a project whose calculation has not run
            // produces no message even if it has matrix results. IsNullOrEmpty also treats a null
            // dictionary as empty.
            if (SpreadCalcIsPending(fact) || SpreadResultsForMatrixAreEmpty(fact))
            {
                return;
            }

            // Matrix ids carry over as keys unchanged. For example, two matrices with three and
            // five item results give two entries holding three and five sell-rate DTOs.
            var dictionary = fact.ProjectSpreadResult.MatrixSpreadResultsByMatrixId
                                 .ToDictionary(
                                               kvp => kvp.Key,
                                               kvp => new MatrixItemSellRatesDto(kvp.Value.ItemResults
                                                                                          .Select(spreadResult => CreateSellRateDto(kvp.Key, spreadResult))
                                                                                          .ToArray()
                                                                                )
                                              );

            var message = new MatrixItemSellRateCalculatedMessage(fact.ProjectId, dictionary);

            this.UnitOfWork.QueueMessage(message);
        }

        private static bool SpreadCalcIsPending(SpreadResultsChanged fact)
        { return !fact.ProjectSpreadResult.HasSpreadCalculationBeenPerformed; }

        private static bool SpreadResultsForMatrixAreEmpty(SpreadResultsChanged fact)
        { return fact.ProjectSpreadResult.MatrixSpreadResultsByMatrixId.IsNullOrEmpty(); }

        /// <summary>
        /// Copies the owning matrix id into every item DTO, next to the item's name and sell rate.
        /// </summary>
        private static MatrixItemSellRateDto CreateSellRateDto(Guid matrixId, MatrixItemSpreadResult spreadResult)
        {
            return new MatrixItemSellRateDto
                   {
                       MatrixId = matrixId,
                       MatrixItemName = spreadResult.MatrixItemName,
                       SellRate = spreadResult.SellRate
                   };
        }
    }
}
