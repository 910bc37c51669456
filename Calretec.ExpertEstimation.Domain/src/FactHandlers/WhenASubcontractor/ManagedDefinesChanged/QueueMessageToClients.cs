/*
 * Reacts to a change in a subcontractor's independent cost estimate managed defines by queuing one
 * update message for clients. The fact's ManagedDefines are not sent as they stand. The injected
 * domain service first turns them into a defines list DTO for the fact's project, and that DTO
 * becomes the message's last argument.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ManagedDefinesChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorIndependentCostEstimateManagedDefinesChanged>
    {
        /// <summary>
        /// Builds the defines list DTO. It is held for the handler's lifetime and is used only
        /// inside Handle.
        /// </summary>
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IManagedDefinesDtoDomainService managedDefinesDtoDomainService)
            : base(unitOfWork)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        public void Handle(SubcontractorIndependentCostEstimateManagedDefinesChanged fact)
        {
            // The arguments are project, subcontractor, comparison, which is not the order the
            // is-excluded message uses. The DTO is built before the message is constructed, so if
            // the service throws, nothing is queued.
            UnitOfWork.QueueMessage(new SubcontractorComparisonSubcontractorCostEstimateManagedDefinesUpdatedMessage(fact.ProjectId,
                                                                                                                     fact.SubcontractorId,
                                                                                                                     fact.SubcontractorComparisonId,
                                                                                                                     _managedDefinesDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)));
        }
    }
}
