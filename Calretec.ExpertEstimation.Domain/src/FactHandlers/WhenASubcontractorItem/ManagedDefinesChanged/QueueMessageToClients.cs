/*
 * Sends clients the new managed defines of a subcontractor item's cost estimate. The fact's
 * defines are turned into a list DTO by the injected service. That DTO is queued in one message
 * with the project, comparison, subcontractor and item ids.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ManagedDefinesChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorItemCostEstimateManagedDefinesChanged>
    {
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IManagedDefinesDtoDomainService managedDefinesDtoDomainService) : base(unitOfWork)
        {
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        public void Handle(SubcontractorItemCostEstimateManagedDefinesChanged fact)
        {
            // The DTO is built before QueueMessage is called, so if the service throws, nothing is
            // queued.
            UnitOfWork.QueueMessage(new SubcontractorItemCostEstimateManagedDefinesUpdatedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.ItemId, _managedDefinesDtoDomainService.CreateDefinesListDto(fact.ProjectId, fact.ManagedDefines)));
        }
    }
}
