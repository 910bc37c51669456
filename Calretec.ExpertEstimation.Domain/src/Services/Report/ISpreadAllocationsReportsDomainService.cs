/*
 * Single-call contract. A GetSpreadAllocationReportRequest comes in wrapped in RequestBase and a
 * GetSpreadAllocationReportResponse goes back.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Dtos;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the spread allocations report.
    /// </summary>
    public interface ISpreadAllocationsReportsDomainService
    {
        GetSpreadAllocationReportResponse GetSpreadAllocationsReport(RequestBase<GetSpreadAllocationReportRequest> request);
    }
}
