namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Dtos.Reports.Query;

    /// <summary>
    /// Builds the spread nominations report.
    /// </summary>
    public interface ISpreadReportsDomainService
    {
        GetSpreadNominationsReportResponse GetSpreadNominationsReport(RequestBase<GetSpreadNominationsReportRequest> request);
    }
}
