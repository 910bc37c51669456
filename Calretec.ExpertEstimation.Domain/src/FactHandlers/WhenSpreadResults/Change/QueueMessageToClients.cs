/*
 * On any change to spread results, gets the project's spread results DTO from the domain service
 * and queues it to clients. It is sent in a change message that also carries whether the spread
 * calculation has been performed.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadResults;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadResults.Change
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SpreadResultsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork, ISpreadResultsDtoDomainService spreadResultsDtoDomainService) : base(unitOfWork)
        {
            _spreadResultsDtoDomainService = spreadResultsDtoDomainService;
        }

        public void Handle(SpreadResultsChanged fact)
        {
            // The DTO is fetched by project id from the service; it is not built from the result
            // object carried by the fact.
            var dto = _spreadResultsDtoDomainService.GetSpreadResultsDto(fact.ProjectId);

            var message = new SpreadChangedMessage(fact.ProjectId, fact.ProjectSpreadResult.HasSpreadCalculationBeenPerformed)
            {
                Results = dto
            };

            this.UnitOfWork.QueueMessage(message);
        }



        private readonly ISpreadResultsDtoDomainService _spreadResultsDtoDomainService;
    }
}
