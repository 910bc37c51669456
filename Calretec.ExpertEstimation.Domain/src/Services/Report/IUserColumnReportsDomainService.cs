/*
 * Single-call contract. A RequestBase-wrapped user-defined columns report request goes in and its
 * own response type comes back.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the user-defined columns report.
    /// </summary>
    public interface IUserColumnReportsDomainService
    {
        GetUserDefinedColumnsReportResponse GetUserDefinedColumnsReport(RequestBase<GetUserDefinedColumnsReportRequest> request);
    }
}
