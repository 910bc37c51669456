/*
 * Metric-specific provider loaded status message. It adds no members and passes the status
 * straight to ProviderLoadedStatusChangedMessage.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricProviderLoadedStatusChangedClientMessage : ProviderLoadedStatusChangedMessage 
    {
        public MetricProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus status) : base(status) { }
    }
}
