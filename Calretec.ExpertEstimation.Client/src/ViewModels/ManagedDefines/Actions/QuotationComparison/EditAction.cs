/*
 * Supplies the ribbon entry that starts editing in the quotation comparison view. It sits in the
 * QuotationComparisonEdit group with index 0, next to CancelAction at index 1, under the same
 * owner view id. Behaviour comes entirely from ManagedDefinesEditActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison
{
    /// <summary>
    /// Represents action for editing fields specific to the selected quote.
    /// </summary>
    [RibbonGroup(RibbonGroup.QuotationComparisonEdit, 0)]
    [RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
    public class EditAction : ManagedDefinesEditActionBase
    {
        /// <summary>
        /// Unlike the cancel action, this needs a user settings provider rather than a cost
        /// estimate helper. Every argument goes to the base in the order received.
        /// </summary>
        public EditAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
