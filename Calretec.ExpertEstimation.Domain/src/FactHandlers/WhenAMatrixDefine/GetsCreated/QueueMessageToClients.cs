/*
 * Queues one MatrixDefinesAddedMessage for each MatrixDefinesAdded fact. Each new define is
 * converted to a DTO through the matrix define DTO service, and the DTOs are sent together with
 * the project and matrix ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixDefine.GetsCreated
{
    public class QueueMessageToClients :
        EventHandlerBase,
        IHandle<MatrixDefinesAdded>
    {
        private readonly IMatrixDefineDtoDomainService _matrixDefineDtoDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IMatrixDefineDtoDomainService matrixDefineDtoDomainService
        ) : base(unitOfWork)
        {
            _matrixDefineDtoDomainService = matrixDefineDtoDomainService;
        }
        public void Handle(MatrixDefinesAdded fact)
        {
            // ToArray runs every ToDto call now, before the message is queued, so the message
            // holds a fixed array. A fact with no new defines still queues a message, holding an
            // empty array.
            var matrixDefineDtos = fact.NewMatrixDefines.Select(a => _matrixDefineDtoDomainService.ToDto(a)).ToArray();
            UnitOfWork.QueueMessage(
                new MatrixDefinesAddedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    matrixDefineDtos
                )
            );
        }
    }
}
