/*
 * Adds an XLSX export command to the overhead cost estimates report's ribbon by reusing the cost
 * estimate ExportToXLSXAction with the direct cost estimates XLSX export service.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates.Actions;

[RibbonOwnerViewId("3664D598-289A-45A7-AAA4-A9AD2F162B20")]
[RibbonGroup(RibbonGroup.ExportGroup, 4)]
public class ExportToXLSXAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.Actions.ExportToXLSXAction
{
    /// <summary>
    /// Arguments reach the base in its own order, with the product edition provider ahead of the
    /// security provider.
    /// </summary>
    public ExportToXLSXAction(IClientEventBroker clientEventBroker, IDirectCostEstimatesReportXLSXExportService exportService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IUserSettingsProvider userSettingsProvider) : base(clientEventBroker, exportService, productEditionProvider, securityProvider, userSettingsProvider)
    {
    }
}
