/*
 * Ribbon button that opens the direct cost code allocations report. Pressing it runs the inherited
 * OnExecute, which publishes a ViewClientRequest for DirectCostCodeAllocationsReportViewModel.
 * Caption, tooltip, key tip and order are set here. The glyph and the Cost Schedule parent
 * drop-down come from ViewCodeAllocationsReportActionBase. No Privilege attribute is declared on
 * this class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.DirectCostCodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports.CodeAllocationReports
{
    /// <summary>
    /// Shares the owner view id with the other code allocation report actions; order 4 places it
    /// directly before the overhead cost action.
    /// </summary>
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [ForReportViewModel(typeof(DirectCostCodeAllocationsReportViewModel))]
    [RibbonToolTip("Prints Code Allocations for Direct Cost Schedule Items and Cost Estimates.")]
    [RibbonCaption("Direct Cost Code Allocations")]
    [RibbonGroup(RibbonGroup.Reports, 4)]
    [RibbonKeyTip("DCCAR")]
    public sealed class ViewDirectCostCodeAllocationsReportAction : ViewCodeAllocationsReportActionBase<DirectCostCodeAllocationsReportViewModel>
    {
        /// <summary>
        /// Passes every dependency to the base unchanged. The project information provider ends up
        /// in the base's CurrentProjectInformationProvider property, and this class adds no members
        /// of its own.
        /// </summary>
        public ViewDirectCostCodeAllocationsReportAction(IClientEventBroker clientEventBroker,
                                                         ISecurityProvider securityProvider,
                                                         ICurrentProjectInformationProvider currentProjectInformationProvider,
                                                         IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, currentProjectInformationProvider, productEditionProvider)
        {
        }
    }
}
