using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonProfiles
{
    /// <summary>
    /// Reports the carbon profiles provider status (profiles and their factors) through the
    /// shared base, like the other providers.
    /// </summary>
    public class CarbonProfilesProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public CarbonProfilesProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status)
            : base(status) { }
    }
}
