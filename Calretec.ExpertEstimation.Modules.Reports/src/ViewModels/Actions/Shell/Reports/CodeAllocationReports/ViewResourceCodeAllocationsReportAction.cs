/*
 * Declares the ribbon action that opens the resource code allocations report. Its behaviour comes
 * from ViewCodeAllocationsReportActionBase closed over ResourceCodeAllocationsReportViewModel. The
 * attributes give its owning view, caption, tooltip, key tip and place in the Reports group.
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
    /// Uses the same owner view ID as the overhead cost action. Group order 6 is one above that
    /// action's 5.
    /// </summary>
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [ForReportViewModel(typeof(ResourceCodeAllocationsReportViewModel))]
    [RibbonToolTip("Prints the Code Allocations for Resources.")]
    [RibbonCaption("Resource Code Allocations")]
    [RibbonGroup(RibbonGroup.Reports, 6)]
    [RibbonKeyTip("RCAR")]
    public sealed class ViewResourceCodeAllocationsReportAction : ViewCodeAllocationsReportActionBase<ResourceCodeAllocationsReportViewModel>
    {
        /// <summary>
        /// Only passes the injected dependencies to the base constructor.
        /// </summary>
        public ViewResourceCodeAllocationsReportAction(IClientEventBroker clientEventBroker,
                                                       ISecurityProvider securityProvider,
                                                       ICurrentProjectInformationProvider currentProjectInformationProvider,
                                                       IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, currentProjectInformationProvider, productEditionProvider)
        {
        }
    }
}
