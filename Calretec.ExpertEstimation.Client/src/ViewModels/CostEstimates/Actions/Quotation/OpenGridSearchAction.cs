/*
 * Registers OpenGridSearchActionTableViewBase under the quotation chooser ribbon group of the
 * owner view and forwards its dependencies. Its constructor signature matches the filter editor
 * and column chooser actions exactly.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// 2 is the highest value any of these quotation actions uses in the chooser group.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.QuotationChooserRibbonGroup, 2)]
    public class OpenGridSearchAction
        : OpenGridSearchActionTableViewBase
    {
        /// <summary>
        /// Dependencies are forwarded unchanged, and the class keeps no reference to them.
        /// </summary>
        public OpenGridSearchAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
