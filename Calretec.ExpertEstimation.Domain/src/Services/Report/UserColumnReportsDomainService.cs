/*
 * Builds the user-defined columns report for the project in the request's current context.
 * GetUserDefinedColumnsReport picks one schedule user column and adds the project messages, the
 * tender number and a name lookup of all schedule user columns. When a column is found, it asks
 * the user column analysis service for that column's results and copies each result into a report
 * row. The project aggregate is read from the repository once for the columns and again for the
 * tender number.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    using System;
    using System.Linq;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using ExpertEstimation.Dtos;
    using ExpertEstimation.Dtos.Analysis.UserColumn;
    using ExpertEstimation.Dtos.Reports.Query;
    using ExpertEstimation.Dtos.Reports.UserColumns;
    using ExpertEstimation.Interfaces;
    using Services.Analysis;
    using Services.Query;

    public class UserColumnReportsDomainService : DomainService, IUserColumnReportsDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IUserColumnAnalysisDomainService _userColumnAnalysisDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        public UserColumnReportsDomainService(IProjectRepository projectRepository, 
            IUserColumnAnalysisDomainService userColumnAnalysisDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
        {
            _projectRepository = projectRepository;
            _userColumnAnalysisDomainService = userColumnAnalysisDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public GetUserDefinedColumnsReportResponse GetUserDefinedColumnsReport(RequestBase<GetUserDefinedColumnsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            
            var userColumns = _projectRepository.GetForRead(projectId).ProjectUserColumns;

            // The requested column is used only if its id exists among the schedule user columns.
            // Otherwise, including when no id is sent, the first column by Name is chosen. If
            // there are no columns at all, the result is null.
            var userColumn = request.Request.UserDefinedColumnId.HasValue && userColumns.ScheduleUserColumns.Any(uc => uc.Id == request.Request.UserDefinedColumnId.Value)
                ? userColumns.ScheduleUserColumns.FirstOrDefault(uc => uc.Id == request.Request.UserDefinedColumnId.Value)
                : userColumns.ScheduleUserColumns.OrderBy(uc => uc.Name).FirstOrDefault();

            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            var project = _projectRepository.GetForRead(projectId);

            // The name lookup is keyed by column Id, so ToDictionary throws if two schedule user
            // columns share an id. A null userColumn gives an empty column report, and the
            // analysis service is not called.
            var dto = new UserDefinedColumnsReportDto(projectMessages, project.TenderNumber)
            {
                UserDefinesdColumnNamesById = userColumns.ScheduleUserColumns.ToDictionary(k=> k.Id, v=> v.Name),
                UserDefinedColumnReportDto = userColumn == null ? new UserDefinedColumnReportDto() : CreateUserColumnReport(projectId, userColumn)
            };

            return new GetUserDefinedColumnsReportResponse { ReportDto = dto };
        }

        private UserDefinedColumnReportDto CreateUserColumnReport(Guid projectId, Domain.Entities.ProjectAggregate.UserColumn userColumn)
        {
            // The analysis request carries the chosen column's Id and the same project id, so the
            // results belong to this column only.
            var userColumnAnalysis = _userColumnAnalysisDomainService.GetScheduleUserColumnAnalysisResults(new RequestBase<GetUserColumnAnalysisRequest>(new GetUserColumnAnalysisRequest
            {
                UserColumnId = userColumn.Id,
                ProjectId = projectId
            })).UserColumnAnalysisResult;

            // Rows keep the order of the analysis results, with one report row per result.
            return new UserDefinedColumnReportDto()
            {
                Id = userColumn.Id,
                Name = userColumn.Name,
                Description = userColumn.Description,
                Reference = userColumn.Reference,
                
                UserColumnValues = userColumnAnalysis.Results.Select(CreateResultReportDto).ToList()
            };
        }

        /// <summary>
        /// Copies each field of the result as it is, without recalculating: the value, the five
        /// cost categories, the cost and sell totals with their percentages, the item count and the
        /// unit quantities.
        /// </summary>
        private UserDefinedColumnResultReportDto CreateResultReportDto(UserColumnAnalysisResultDto result)
        {
            return new UserDefinedColumnResultReportDto()
            {
                Value = result.Value,
                
                Labour = result.Labour,
                Material = result.Material,
                Plant = result.Plant,
                Subcontract = result.Subcontract,
                Other= result.Other,
                
                CostTotal = result.CostTotal,
                PercentOfCost = result.PercentOfCost,
                
                SellTotal = result.SellTotal,
                PercentOfSell = result.PercentOfSell,
                
                ItemCount = result.ItemCount,
                UnitQuantities = result.UnitQuantities
            };
        }
    }
}
