/*
 * Declares a CSV export of the cost schedule estimate report that takes a RequestBase-wrapped
 * request and returns an export response.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports.Query;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ICostScheduleEstimateCsvReportExportDomainService
    {
        ExportCostScheduleEstimateReportAsCsvResponse ExportReportAsCsv(RequestBase<ExportCostScheduleEstimateReportAsCsvRequest> request);
    }
}
