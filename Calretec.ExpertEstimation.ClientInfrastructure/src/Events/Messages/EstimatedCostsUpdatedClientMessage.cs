using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// The estimated costs of the current project were calculated again.
    /// </summary>
    public class EstimatedCostsUpdatedClientMessage : ClientMessageBase
    {
        public EstimatedCostsUpdatedClientMessage(EstimatedCostsDto estimatedCosts)
        {
            EstimatedCosts = estimatedCosts;
        }

        public EstimatedCostsDto EstimatedCosts { get; }
    }
}
