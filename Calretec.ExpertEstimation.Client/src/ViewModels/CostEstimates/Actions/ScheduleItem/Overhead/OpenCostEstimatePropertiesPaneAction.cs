/*
 * Puts the base cost-estimate properties-pane action into the PropertiesPane ribbon group of the
 * same view, at index 5. PasteParentSplitAction uses index 0 in that group.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.PropertiesPane, 5)]
    public class OpenCostEstimatePropertiesPaneAction : OpenCostEstimatePropertiesPaneActionBase
    {
        /// <summary>
        /// The event broker comes last here, after the security and edition providers. That is the
        /// same order in which the base constructor receives them.
        /// </summary>
        public OpenCostEstimatePropertiesPaneAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
