/*
 * Places OpenCostEstimatePropertiesPaneActionBase on the ribbon of the independent subcontractor
 * comparison view and adds no behavior of its own.
 */
using DevExpress.Xpf.Spreadsheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupClearEdit, 5)]
    public class OpenCostEstimatePropertiesPaneAction : OpenCostEstimatePropertiesPaneActionBase
    {
        /// <summary>
        /// Unlike the other actions here that take an event broker, this base takes the security
        /// and edition providers first and the event broker last. The base call must keep that
        /// order because its arguments are passed by position.
        /// </summary>
        public OpenCostEstimatePropertiesPaneAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
