/*
 * Passes a ProviderLoadedStatus value unchanged to ProviderLoadedStatusChangedMessage. The
 * subclass adds no state, so this status change has its own distinct type.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public DirectCostScheduleProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
