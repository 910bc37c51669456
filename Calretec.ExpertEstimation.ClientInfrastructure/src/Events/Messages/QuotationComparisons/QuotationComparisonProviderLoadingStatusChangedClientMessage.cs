/*
 * Specialises ProviderLoadedStatusChangedMessage for quotation comparisons. It passes the
 * ProviderLoadedStatus value to its base constructor and adds no members of its own.
 */
using DevExpress.Xpf.Editors.Settings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonProviderLoadingStatusChangedClientMessage : Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ProviderLoadedStatusChangedMessage
    {
        public QuotationComparisonProviderLoadingStatusChangedClientMessage(Enums.ProviderLoadedStatus status) : base(status)
        {

        }
    }
}
