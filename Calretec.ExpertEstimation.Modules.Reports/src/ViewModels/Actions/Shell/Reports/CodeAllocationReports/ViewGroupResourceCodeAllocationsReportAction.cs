/*
 * Ribbon button that opens the group resource code allocations report. The inherited OnExecute
 * publishes a ViewClientRequest for GroupResourceCodeAllocationsReportViewModel. Caption, tooltip,
 * key tip and order are set here, while the glyph and the Cost Schedule parent drop-down come from
 * ViewCodeAllocationsReportActionBase. No Privilege attribute is declared on this class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports.CodeAllocationReports
{
    /// <summary>
    /// Shares the owner view id with the other code allocation report actions; order 7 places it
    /// directly after the resource action.
    /// </summary>
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [ForReportViewModel(typeof(GroupResourceCodeAllocationsReportViewModel))]
    [RibbonToolTip("Prints Code Allocations for Group Resources.")]
    [RibbonCaption("Group Resource Code Allocations")]
    [RibbonGroup(RibbonGroup.Reports, 7)]
    [RibbonKeyTip("GRCAR")]
    public sealed class ViewGroupResourceCodeAllocationsReportAction : ViewCodeAllocationsReportActionBase<GroupResourceCodeAllocationsReportViewModel>
    {
        /// <summary>
        /// Only passes the broker and the security, project information and edition providers to
        /// the base. All behaviour, including the request sent on a press, lives in the base
        /// classes.
        /// </summary>
        public ViewGroupResourceCodeAllocationsReportAction(IClientEventBroker clientEventBroker,
                                                         ISecurityProvider securityProvider,
                                                         ICurrentProjectInformationProvider currentProjectInformationProvider,
                                                         IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, currentProjectInformationProvider, productEditionProvider)
        {
        }
    }
}
