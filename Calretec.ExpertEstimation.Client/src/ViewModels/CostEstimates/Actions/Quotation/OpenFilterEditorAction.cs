/*
 * Puts OpenFilterEditorActionTableViewBase into the quotation chooser ribbon group for the owner
 * view. The class adds only a constructor that hands its three dependencies to the base.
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
    /// Value 0 is the lowest of the three chooser-group actions, with the column chooser at 1 and
    /// grid search at 2.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.QuotationChooserRibbonGroup, 0)]
    public class OpenFilterEditorAction
        : OpenFilterEditorActionTableViewBase
    {
        /// <summary>
        /// No argument is checked or stored here, so null handling is left to the base constructor.
        /// </summary>
        public OpenFilterEditorAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
