/*
 * Reports the report configuration provider's loading status. It adds no members and only forwards
 * the status to ProviderLoadedStatusChangedMessage, which stores it in Status.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers
{
    public class ReportConfigurationProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public ReportConfigurationProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
           
        }
    }
}
