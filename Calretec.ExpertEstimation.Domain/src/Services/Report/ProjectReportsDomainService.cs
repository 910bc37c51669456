/*
 * Builds the project notes report and the to-do list report for the project in the request
 * context. Each method first loads the project messages and the project, and creates the report
 * DTO from the messages and the tender number. It then loads that report's own data by project id.
 * If the data is null or empty, the DTO carries a failure message from the resources and no
 * content; otherwise the data is copied into the DTO.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public class ProjectReportsDomainService : DomainService, IProjectReportsDomainService
    {
        private readonly IProjectNoteRepository _projectNoteRepository;
        private readonly ITodoListRepository _todoListRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        public ProjectReportsDomainService(IProjectNoteRepository projectNoteRepository, ITodoListRepository todoListRepository, IProjectRepository projectRepository, IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
        {
            _projectNoteRepository = projectNoteRepository;
            _todoListRepository = todoListRepository;
            _projectRepository = projectRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public GetProjectNotesReportResponse GetProjectNotesReport(RequestBase<GetProjectNotesReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var myMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;

            var project = _projectRepository.GetForRead(projectId);

            var reportDto = new ProjectNotesReportDto(myMessages, project.TenderNumber);
            var data = _projectNoteRepository.GetForRead(projectId);
            // Notes that are null or empty end the method early with ReportFailedMessage set, so
            // ProjectNotes stays unset on that path.
            if (data.Content.IsNullOrEmpty())
            {
                reportDto.ReportFailedMessage = Resources.ReportNoProjectNotes;
                return new GetProjectNotesReportResponse { ReportDto = reportDto };
            }

            reportDto.ProjectNotes = data.Content;
            return new GetProjectNotesReportResponse
            {
                ReportDto = reportDto
            };
        }

        public GetToDoListReportResponse GetToDoListReport(RequestBase<GetToDoListReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var myMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            
            var project = _projectRepository.GetForRead(projectId);
            
            var reportDto = new ToDoListReportDto(myMessages, project.TenderNumber);

            var data = _todoListRepository.GetForRead(projectId);
            // An empty or null item list returns a DTO with only the failure message and leaves
            // Items unset. When items exist, the report is built without any failure message.
            if (data.Items.IsNullOrEmpty())
            {
                reportDto.ReportFailedMessage = Resources.ReportNoProjectToDoList;

                return new GetToDoListReportResponse { ReportDto = reportDto };
            }

            // Each stored item is mapped field by field into a report item. CompletionDate becomes
            // CompletedDate and RequiredByDate becomes RequiredBy. ToList keeps the items in
            // stored order and materialises them before the response is returned.
            reportDto.Items = data.Items.Select(td => new ToDoListReportItemDto
            {
                DateEntered = td.DateEntered,
                Description = td.Description,
                Comment = td.Comment,
                Priority = td.Priority,
                EnteredBy = td.EnteredBy,
                Responsibility = td.Responsibility,
                CompletedDate = td.CompletionDate,
                RequiredBy = td.RequiredByDate
            }).ToList();
            return new GetToDoListReportResponse
            {
                ReportDto = reportDto
            };
        }
    }
}
