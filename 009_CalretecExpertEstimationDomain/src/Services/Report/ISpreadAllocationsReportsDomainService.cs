namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos.Reports.Query;
    using Dtos;

    /// <summary>
    /// Builds the spread allocations report.
    /// </summary>
    public interface ISpreadAllocationsReportsDomainService
    {
        GetSpreadAllocationReportResponse GetSpreadAllocationsReport(RequestBase<GetSpreadAllocationReportRequest> request);
    }
}
