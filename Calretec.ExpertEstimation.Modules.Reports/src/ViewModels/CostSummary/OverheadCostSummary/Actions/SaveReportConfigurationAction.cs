/*
 * Puts the shared save report configuration action on the ribbon of the same view as the refresh
 * action, in the report actions group. The subclass keeps all of the inherited behaviour and adds
 * none.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary.Actions
{
    /// <summary>
    /// This owner id string matches the one on RefreshDataAction; changing only one of them would
    /// move that action to another view. The group index here is 1.
    /// </summary>
    [RibbonOwnerViewId("A0304F66-5654-4D24-9DCA-857D8D9D69E3")]
    [RibbonGroup(RibbonGroup.ReportActions, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// The constructor only forwards the event broker, security provider and edition provider
        /// to the base class, in the order it receives them.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider
            , IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
