/*
 * Passes a ProviderLoadedStatus value unchanged to ProviderLoadedStatusChangedMessage. The
 * subclass adds no state; it only gives this status change a distinct type.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public OverheadCostScheduleProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status)
        {
        }
    }
}
