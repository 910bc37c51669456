/*
 * Single-call contract for spread nominations, kept apart from the spread allocations report
 * contract.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    /// <summary>
    /// Builds the spread nominations report.
    /// </summary>
    public interface ISpreadReportsDomainService
    {
        /// <summary>
        /// The request arrives wrapped in RequestBase, like the other report calls.
        /// </summary>
        GetSpreadNominationsReportResponse GetSpreadNominationsReport(RequestBase<GetSpreadNominationsReportRequest> request);
    }
}
