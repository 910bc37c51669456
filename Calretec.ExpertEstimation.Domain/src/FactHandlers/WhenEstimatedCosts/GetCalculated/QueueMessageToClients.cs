/*
 * Reacts to an EstimatedCostsResultsCalculated fact by running a GetEstimatedCostsRequest for the
 * fact's project through the estimated costs query service. It then queues an
 * EstimatedCostsUpdatedMessage that carries the project id and the returned costs.
 */
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class QueueMessageToClients
        : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        private readonly IEstimatedCostsQueryDomainService _estimatedCostsQueryDomainService;

        public QueueMessageToClients(
            IUnitOfWork unitOfWork,
            IEstimatedCostsQueryDomainService estimatedCostsQueryDomainService)
            : base(unitOfWork)
        {
            _estimatedCostsQueryDomainService = estimatedCostsQueryDomainService;
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            // The query service takes the request wrapped in RequestBase; only the response's
            // EstimatedCosts property is used, and the rest of the response is discarded.
            var estimatedCostsResponse = _estimatedCostsQueryDomainService.GetProjectCosts(new RequestBase<GetEstimatedCostsRequest>(new GetEstimatedCostsRequest{ProjectId = fact.ProjectId}));
            var message = new EstimatedCostsUpdatedMessage(fact.ProjectId, estimatedCostsResponse.EstimatedCosts);
            UnitOfWork.QueueMessage(message);
        }
    }
}
