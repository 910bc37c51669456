/*
 * Turns the changed matrix results carried by a MatrixResultsCalculated fact into a client message
 * and queues it on the unit of work. Other handlers of the same fact schedule the follow-up
 * calculations.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixResults.GetCalculated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MatrixResultsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork) { }

        public void Handle(MatrixResultsCalculated fact)
        {
            // Keys stay the fact's matrix names, and each value wraps that key's entry in a
            // MatrixItemCalculationResultsDto.
            Dictionary<string, MatrixItemCalculationResultsDto> resultsByItemNameByMatrix =
                fact.ChangedResultsByMatrixNameAndMatrixItemName.ToDictionaryWithCapacity(
                    kvp => kvp.Key,
                    kvp => new MatrixItemCalculationResultsDto(kvp.Value));
            
            var message =
                new MatrixResultsCalculatedMessage(fact.ProjectId, resultsByItemNameByMatrix);
            UnitOfWork.QueueMessage(message);
        }
    }
}
