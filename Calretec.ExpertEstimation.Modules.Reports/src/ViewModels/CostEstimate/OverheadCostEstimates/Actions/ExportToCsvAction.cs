/*
 * Adds a CSV export command to the export group of the ribbon for the overhead cost estimates
 * report view. All export behaviour comes from ExportToCsvActionBase. The constructor passes every
 * dependency it receives straight to the base.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.Actions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates.Actions;

/// <summary>
/// This id must match the ViewId on OverheadCostEstimatesReportViewModel, or the command is
/// attached to a different view.
/// </summary>
[RibbonOwnerViewId("3664D598-289A-45A7-AAA4-A9AD2F162B20")]
[RibbonGroup(RibbonGroup.ExportGroup, 2)]
public class ExportToCsvAction : ExportToCsvActionBase
{
    public ExportToCsvAction(IClientEventBroker clientEventBroker, IReportQueryService reportQueryService, IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider, ExportToCSVOptionsViewModel.Factory exportToCsvOptionsViewModelFactory, IModalDialogProvider modalDialogProvider) : base(clientEventBroker, reportQueryService, productEditionProvider, securityProvider, exportToCsvOptionsViewModelFactory, modalDialogProvider)
    {
    }
}
