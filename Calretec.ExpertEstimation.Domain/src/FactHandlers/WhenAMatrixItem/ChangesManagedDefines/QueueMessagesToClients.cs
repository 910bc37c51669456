/*
 * Tells clients that the managed defines of a matrix cost estimate template changed. The fact's
 * defines are turned into a list DTO for the project by the managed defines DTO service, then
 * queued in a MatrixCostEstimateTemplateManagedDefinesUpdatedMessage.
 */
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.ChangesManagedDefines
{
    public class QueueMessagesToClients :
        EventHandlerBase,
        IHandle<MatrixItemCostEstimateTemplateManagedDefinesChanged>
    {
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public QueueMessagesToClients(
            IUnitOfWork unitOfWork,
            IManagedDefinesDtoDomainService managedDefinesDtoDomainService
        ) : base(unitOfWork)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }
        /// <summary>
        /// The message names the template by CostEstimateTemplateId and the matrix by MatrixId. The
        /// DTO conversion runs before QueueMessage is called.
        /// </summary>
        public void Handle(MatrixItemCostEstimateTemplateManagedDefinesChanged fact)
        {
            UnitOfWork.QueueMessage(
                new MatrixCostEstimateTemplateManagedDefinesUpdatedMessage(
                    fact.ProjectId,
                    fact.MatrixId,
                    fact.CostEstimateTemplateId,
                    _managedDefinesDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)
                )
            );
        }
    }
}
