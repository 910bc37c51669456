/*
 * Take-off set variant of ProviderLoadedStatusChangedMessage that adds no members and passes the
 * ProviderLoadedStatus straight to the base.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets
{
    public class TakeOffSetProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public TakeOffSetProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status) { }
    }
}
