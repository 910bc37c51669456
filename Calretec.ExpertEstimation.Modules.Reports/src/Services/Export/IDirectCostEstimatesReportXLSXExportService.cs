/*
 * Exports a cost estimates report DTO to an XLSX file, using the direct cost estimates options, a
 * report name and a file name, and returns a bool.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.Export
{
    public interface IDirectCostEstimatesReportXLSXExportService
    {
        bool Export(CostEstimatesReportDto dto, IDirectCostEstimatesReportOptionsViewModel optionsViewModel, string reportName, string fileName);
    }
}
