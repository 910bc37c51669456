/*
 * On CarbonFactorsUpdated, converts each factor with CarbonFactorDto.Create into an array. It then
 * queues a message with that array, the project and the fact's FactorIdByGrouping map, unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonFactors;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonFactor.GetsUpdated
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<CarbonFactorsUpdated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(CarbonFactorsUpdated fact)
        {
            var factors = fact.Factors.Select(CarbonFactorDto.Create).ToArray();
            var message = new CarbonFactorsUpdatedMessage(fact.ProjectId, factors, fact.FactorIdByGrouping);
            UnitOfWork.QueueMessage(message);
        }
    }
}
