/*
 * Puts the shared reports refresh action on the ribbon of the view named by the owner id, in the
 * report actions group. The subclass adds no behaviour of its own, and its constructor only
 * forwards dependencies.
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
    /// SaveReportConfigurationAction carries this same owner id string, so both actions attach to
    /// one view. This one has group index 0, where the save action has 1.
    /// </summary>
    [RibbonOwnerViewId("A0304F66-5654-4D24-9DCA-857D8D9D69E3")]
    [RibbonGroup(RibbonGroup.ReportActions, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// All three services go unchanged to the base constructor, in the same order.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider
            , IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
