/*
 * Gives the Direct Cost Estimates report its own XLSX export button by subclassing the shared cost
 * estimate XLSX action. Its only change is to supply the export service specific to this report.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Services.Export;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates.Actions
{
    /// <summary>
    /// This is the same view id as DirectCostEstimatesReportViewModel's ViewId, and the button sits
    /// at position 4 in the group, after CSV export at 2.
    /// </summary>
    [RibbonOwnerViewId("65E15A4E-13F6-43BF-B9E8-7257FD492380")]
    [RibbonGroup(RibbonGroup.ReportCostEstimate, 4)]
    public class ExportToXLSXAction : CostEstimate.Actions.ExportToXLSXAction
    {
        /// <summary>
        /// The base call lists the edition provider before the security provider, the reverse of
        /// this constructor's own parameter order; the report-specific export service is passed as
        /// the base's export service.
        /// </summary>
        public ExportToXLSXAction(IClientEventBroker clientEventBroker, IDirectCostEstimatesReportXLSXExportService exportService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IUserSettingsProvider userSettingsProvider) : base(clientEventBroker, exportService, productEditionProvider, securityProvider, userSettingsProvider)
        {
        }
    }
}
