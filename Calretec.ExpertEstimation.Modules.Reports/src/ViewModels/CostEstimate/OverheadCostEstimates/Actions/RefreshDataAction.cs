/*
 * Places the shared Reports refresh action on the overhead cost estimate report ribbon. The
 * subclass adds only ribbon placement attributes and inherits all of its behaviour.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates.Actions
{
    /// <summary>
    /// The same owner view id appears on SaveReportConfigurationAction. Order 0 puts refresh ahead
    /// of that action, which uses order 1 in the same group.
    /// </summary>
    [RibbonOwnerViewId("3664D598-289A-45A7-AAA4-A9AD2F162B20")]
    [RibbonGroup(RibbonGroup.CostEstimateReportActions, order: 0)]
    public class RefreshDataAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Forwards the three injected services unchanged to the base action, which does all the
        /// work.
        /// </summary>
        public RefreshDataAction (IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : 
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

    }
}
