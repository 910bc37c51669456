namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Dtos.Reports.Query;

    /// <summary>
    /// Builds the user-defined columns report.
    /// </summary>
    public interface IUserColumnReportsDomainService
    {
        GetUserDefinedColumnsReportResponse GetUserDefinedColumnsReport(RequestBase<GetUserDefinedColumnsReportRequest> request);
    }
}
