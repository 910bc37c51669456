/*
 * Sealed subcontractor-comparison variant of ProviderLoadedStatusChangedMessage; it adds no
 * members and passes the ProviderLoadedStatus straight to the base constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage
    {
        public SubcontractorComparisonProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status) : base(status) { }
    }
}
