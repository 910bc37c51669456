/*
 * Places the shared CSV export button on the Direct Cost Estimates report's ribbon. The class adds
 * no behaviour of its own: the data request, options dialog and file write all come from
 * ExportToCsvActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.Actions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates.Actions
{
    /// <summary>
    /// This view id is the same one declared in ViewId on DirectCostEstimatesReportViewModel, so
    /// the button appears with that report; 2 is its position within the cost estimate ribbon
    /// group.
    /// </summary>
    [RibbonOwnerViewId("65E15A4E-13F6-43BF-B9E8-7257FD492380")]
    [RibbonGroup(RibbonGroup.ReportCostEstimate, 2)]
    public class ExportToCsvAction : ExportToCsvActionBase
    {
        /// <summary>
        /// Each dependency is passed to the base constructor unchanged.
        /// </summary>
        public ExportToCsvAction(IClientEventBroker clientEventBroker, IReportQueryService reportQueryService, IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider, ExportToCSVOptionsViewModel.Factory exportToCsvOptionsViewModelFactory, IModalDialogProvider modalDialogProvider) : base(clientEventBroker, reportQueryService, productEditionProvider, securityProvider, exportToCsvOptionsViewModelFactory, modalDialogProvider)
        {
        }
    }
}
