/*
 * Sends clients a project matrix's updated attributes. Each attribute is converted through the
 * injected IMatrixAttributeDtoDomainService, then queued in one message with the project and
 * matrix ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMatrixAttributes.GetUpdated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<MatrixAttributesUpdated>
    {
        private readonly IMatrixAttributeDtoDomainService _matrixAttributeDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IMatrixAttributeDtoDomainService matrixAttributeDtoDomainService)
            : base(unitOfWork)
        {
            _matrixAttributeDtoDomainService = matrixAttributeDtoDomainService;
        }

        public void Handle(MatrixAttributesUpdated fact)
        {
            // ToArray runs the conversions right away, before queueing, so the message holds the
            // converted array rather than a lazy query.
            var newAttributes =
                fact.Attributes.Select(a => _matrixAttributeDtoDomainService.ToDto(a)).ToArray();

            UnitOfWork.QueueMessage(
                new MatrixAttributesUpdatedMessage(fact.ProjectId, fact.MatrixId, newAttributes));
        }
    }
}
