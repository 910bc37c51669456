/*
 * Declares two project report queries, project notes and to-do list. Each takes its request
 * wrapped in RequestBase and returns a matching response.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.Reports.Query;
    using Calretec.ExpertEstimation.Dtos;

    public interface IProjectReportsDomainService
    {
        GetProjectNotesReportResponse GetProjectNotesReport(RequestBase<GetProjectNotesReportRequest> request);

        GetToDoListReportResponse GetToDoListReport(RequestBase<GetToDoListReportRequest> request);
    }
}
