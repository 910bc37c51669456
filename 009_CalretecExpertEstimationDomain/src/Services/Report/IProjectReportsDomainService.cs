namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using Dtos;
    using Dtos.Reports.Query;

    /// <summary>
    /// Builds the project notes and to-do list reports.
    /// </summary>
    public interface IProjectReportsDomainService
    {
        GetProjectNotesReportResponse GetProjectNotesReport(RequestBase<GetProjectNotesReportRequest> request);

        GetToDoListReportResponse GetToDoListReport(RequestBase<GetToDoListReportRequest> request);
    }
}
