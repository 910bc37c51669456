/*
 * Places OpenColumnChooserActionTableViewBase in the quotation chooser ribbon group of the owner
 * view. The class does nothing except forward its constructor arguments.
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
    /// These attributes are listed in the opposite order to the sibling actions. The two attributes
    /// are independent, so the order has no meaning in C#. Value 1 falls between the filter editor
    /// (0) and grid search (2) in this group.
    /// </summary>
    [RibbonGroup(RibbonGroup.QuotationChooserRibbonGroup, 1)]
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")] 
    public class OpenColumnChooserAction
        : OpenColumnChooserActionTableViewBase
    {
        /// <summary>
        /// The event broker, security provider and edition provider pass through in the base's
        /// order.
        /// </summary>
        public OpenColumnChooserAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
