using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimates
{
    /// <summary>
    /// The cost estimate provider started, finished or failed loading.
    /// </summary>
    public class CostEstimateProviderLoadedStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public CostEstimateProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
