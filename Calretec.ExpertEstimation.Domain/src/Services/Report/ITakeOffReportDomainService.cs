/*
 * Declares one take-off calculations report query whose request and response types are named for
 * take-off sets.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    public interface ITakeOffReportDomainService
    {
        GetTakeOffSetsReportResponse GetTakeOffCalculationsReportData(RequestBase<GetTakeOffSetsReportRequest> request);
    }
}
