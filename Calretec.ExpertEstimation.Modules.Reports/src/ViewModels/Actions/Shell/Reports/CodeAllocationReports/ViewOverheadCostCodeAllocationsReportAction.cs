/*
 * Declares the ribbon action that opens the overhead cost code allocations report. Its behaviour
 * comes from ViewCodeAllocationsReportActionBase closed over
 * OverheadCostCodeAllocationsReportViewModel. The attributes supply the owning view, caption,
 * tooltip, key tip and position within the Reports group.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceCodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports.CodeAllocationReports
{
    /// <summary>
    /// Uses the same owner view ID as the resource code allocations action. Group order 5 is one
    /// below that action's 6.
    /// </summary>
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [ForReportViewModel(typeof(OverheadCostCodeAllocationsReportViewModel))]
    [RibbonToolTip("Prints Code Allocations for Overhead Cost Schedule Items and Cost Estimates.")]
    [RibbonCaption("Overhead Cost Code Allocations")]
    [RibbonGroup(RibbonGroup.Reports, 5)]
    [RibbonKeyTip("OCCAR")]
    public sealed class ViewOverheadCostCodeAllocationsReportAction : ViewCodeAllocationsReportActionBase<OverheadCostCodeAllocationsReportViewModel>
    {
        /// <summary>
        /// Only forwards the four injected dependencies to the base class.
        /// </summary>
        public ViewOverheadCostCodeAllocationsReportAction(IClientEventBroker clientEventBroker,
                                                           ISecurityProvider securityProvider,
                                                           ICurrentProjectInformationProvider currentProjectInformationProvider,
                                                           IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, currentProjectInformationProvider, productEditionProvider)
        {
        }
    }
}
