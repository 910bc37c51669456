/*
 * Places the shared Reports save-configuration action on the overhead cost estimate report ribbon.
 * The subclass adds only ribbon attributes and does not override any behaviour.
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
    /// Shares its owner view id and ribbon group with RefreshDataAction. Order 1 places this action
    /// after refresh, which uses order 0.
    /// </summary>
    [RibbonOwnerViewId("3664D598-289A-45A7-AAA4-A9AD2F162B20")]
    [RibbonGroup(RibbonGroup.CostEstimateReportActions, order: 1)]
    public class SaveReportConfigurationAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Passes the event broker, security provider and product edition provider straight to the
        /// base save action, which handles all the logic.
        /// </summary>
        public SaveReportConfigurationAction (IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : 
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

    }
}
