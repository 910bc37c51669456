using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Command;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Query;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using OfficeOpenXml;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// The server's command services, each call resolved in its own lifetime scope as the WCF host
    /// resolves it, with the project of the call's context.
    /// </summary>
    [Collection("Server container")]
    public class CommandServiceTests : IClassFixture<ServerContainer>
    {
        private readonly ServerContainer _server;

        public CommandServiceTests(ServerContainer server)
        {
            _server = server;
        }

        [Fact]
        public void A_removed_matrix_is_reinserted_from_the_removal_answer()
        {
            _server.CurrentProjectId = CreateProject();
            var matrixId = Call<MatricesCommandService, AddMatrixResponse>(s => s.AddMatrix(new AddMatrixRequest())).AddedItems.Single().Id;

            var removed = Call<MatricesCommandService, RemoveMatricesResponse>(s => s.RemoveMatrices(new RemoveMatricesRequest { MatricesToRemove = { matrixId } }));
            Assert.Empty(Matrices());

            Call<MatricesCommandService, ReInsertMatricesResponse>(s => s.ReInsertMatrices(new ReInsertMatricesRequest { MatricesToAdd = removed.ReInsertModels }));
            Assert.Equal(new[] { matrixId }, Matrices());
        }

        [Fact]
        public void A_removed_metric_is_answered_and_gone()
        {
            _server.CurrentProjectId = CreateProject();
            var metric = Call<MetricCommandService, AddMetricResponse>(s => s.AddMetric(new AddMetricRequest(new MetricDto(Guid.Empty, "Area", "Floor area")))).NewMetric;

            var removed = Call<MetricCommandService, RemoveMetricsResponse>(s => s.RemoveMetrics(new RemoveMetricsRequest(new[] { metric.Id })));

            Assert.Equal("Area", Assert.Single(removed.RemovedMetrics).Name);
            Assert.Empty(_server.Read(scope => scope.Resolve<IMetricRepository>().GetForRead(_server.CurrentProjectId)).Items);
        }

        [Fact]
        public void A_take_off_set_added_by_its_command_is_in_the_project()
        {
            _server.CurrentProjectId = CreateProject();

            var takeOffSetId = Call<TakeOffSetCommandService, AddTakeOffSetResponse>(s => s.AddTakeOffSet(new AddTakeOffSetRequest())).TakeOffSetId;

            Assert.Equal(takeOffSetId, Assert.Single(_server.Read(scope => scope.Resolve<ITakeOffSetQueryDomainService>().GetAllForProject(_server.CurrentProjectId))).Id);
        }

        [Fact]
        public void A_to_do_list_sent_whole_is_stored()
        {
            _server.CurrentProjectId = CreateProject();
            var item = new TodoListItemDto(Guid.NewGuid(), new DateTime(2027, 1, 4), "Check rates", "estimator", null, null, "estimator", 1, "");

            Call<TodoListCommandService, UpdateToDoListItemsResponse>(s => s.UpdateTodoListItems(new UpdateToDoListItemsRequest { ToDoList = new TodoListDto { Items = { item } } }));

            Assert.Equal("Check rates", Assert.Single(_server.Read(scope => scope.Resolve<ITodoListQueryDomainService>().GetTodoList(_server.CurrentProjectId)).TodoListDto.Items).Description);
        }

        /// <summary>
        /// The sync answers for every element; a global define the project doesn't hold is not
        /// synced and is reported.
        /// </summary>
        [Fact]
        public void Spreadsheet_link_sync_reports_a_global_define_that_is_not_found()
        {
            _server.CurrentProjectId = CreateProject();

            var response = Call<SpreadsheetLinksCommandService, SyncElementsLinkedToSpreadsheetsResponse>(s => s.SyncElementsLinkedToSpreadsheets(new SyncElementsLinkedToSpreadsheetsRequest
            {
                GlobalDefineElements = { new GlobalDefineElement { GlobalDefineName = "RATE" } }
            }));

            Assert.False(Assert.Single(response.GlobalDefineElements).Success);
            Assert.Contains("Global Define 'RATE' was not found.", response.Warnings);
        }

        /// <summary>
        /// A line added since the last calculation has no result yet: the Direct Cost Summary still
        /// gives it a row.
        /// </summary>
        [Fact]
        public void Cost_summary_gives_a_row_to_a_line_not_yet_calculated()
        {
            var projectId = CreateProject();
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(itemId, null, 10m, false) }));
            var items = _server.Read(scope => scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId)).ItemsById.Values;

            var rows = _server.Read(scope => scope.Resolve<ICostSummaryItemReportDtoDomainService>().MapCostSummaryItems(projectId, items.ToList(),
                Array.Empty<Entities.CostSchedule.ICostScheduleItemCalculationResult>(), new ResourceUsageCalculator(Array.Empty<Calretec.ExpertEstimation.Interfaces.IBaseResourceCalculationResult>()),
                new Dictionary<Guid, string>(), new FormattingDto()));

            Assert.True(Assert.Single(rows).ContributesToTotal);
        }

        [Fact]
        public void A_spreadsheet_added_is_answered_as_stored()
        {
            _server.CurrentProjectId = CreateProject();

            var response = AddSpreadsheet("PIERRATE", 42.75m);

            Assert.True(response.Success, string.Join("; ", response.ReasonsWhySaveWasRejected));
            var namedCell = Assert.Single(Assert.Single(Spreadsheets()).NamedCellDefineList.Items);
            Assert.Equal(("PIERRATE", 42.75m), (namedCell.Name, namedCell.Value));
        }

        /// <summary>
        /// A define linked to a named cell that holds another value gets its out-of-sync message,
        /// and the define saves go on being stored.
        /// </summary>
        [Fact]
        public void A_global_define_out_of_sync_with_its_spreadsheet_leaves_later_saves_stored()
        {
            _server.CurrentProjectId = CreateProject();
            AddSpreadsheet("PIERRATE", 42.75m);
            var spreadsheetId = Assert.Single(Spreadsheets()).Id;

            SaveGlobalDefines(new GlobalDefineDto { Name = "SPANS", Value = 7m, SpreadsheetId = spreadsheetId, SpreadsheetNamedReference = "PIERRATE" });
            SaveGlobalDefines(new GlobalDefineDto { Name = "RATE", Value = 3m });

            Assert.Equal(new[] { "RATE", "SPANS" }, GlobalDefines().GlobalDefines.Select(d => d.Name).OrderBy(n => n));
            Assert.Single(ProjectMessages().OfType<GlobalDefineValueOutOfSyncProjectMessage>());
        }

        [Fact]
        public void An_overhead_line_formula_error_stays_in_the_project_messages()
        {
            var projectId = CreateProject();
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
                .AddOverheadCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];

            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateFormulas(projectId, 1, new[] { new UpdateOverheadCostScheduleItemFormulaRequestDto { Id = itemId, Formula = "2 *" } }));

            _server.CurrentProjectId = projectId;
            Assert.Equal(itemId, Assert.Single(ProjectMessages().OfType<OverheadCostScheduleExceptionProjectMessage>()).EntityId);
        }

        [Fact]
        public void A_deleted_project_is_reported_missing()
        {
            var projectId = CreateProject();

            var deleted = Call<ProjectManagementCommandService, DeleteProjectsResponse>(s => s.DeleteProjects(new DeleteProjectsRequest { ProjectIds = { projectId } }));

            Assert.True(deleted.DeletionResults[projectId].Success, deleted.DeletionResults[projectId].Message);
            Assert.False(_server.Read(scope => scope.Resolve<ProjectDetectiveQueryService>().Exists(new ProjectDetectiveExistsRequest { ProjectId = projectId })).Exists);
            var again = Call<ProjectManagementCommandService, DeleteProjectsResponse>(s => s.DeleteProjects(new DeleteProjectsRequest { ProjectIds = { projectId } }));
            Assert.Equal("This project could not be deleted as it no longer exists on the server.", again.DeletionResults[projectId].Message);
        }

        private AddSpreadsheetSaveResponse AddSpreadsheet(string cellName, decimal value)
        {
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Rates");
                sheet.Cells["B2"].Value = value;
                package.Workbook.Names.Add(cellName, sheet.Cells["B2"]);
                var bytes = package.GetAsByteArray();
                return Call<ProjectAttachmentCommandService, AddSpreadsheetSaveResponse>(s => s.AddSpreadsheet(new UploadSpreadsheetRequest { Filename = "rates.xlsx", ByteArray = bytes }));
            }
        }

        private Entities.ProjectAttachmentsAggregate.IProjectAttachment[] Spreadsheets() =>
            _server.Read(scope => scope.Resolve<IProjectAttachmentRepository>().GetForRead(_server.CurrentProjectId)).Items.ToArray();

        private GlobalDefineListDto GlobalDefines() =>
            _server.Read(scope => scope.Resolve<GlobalDefineQueryService>().GetGlobalDefines(new GetGlobalDefinesRequest())).GlobalDefineList;

        /// <summary>
        /// Saves the stored defines with one more, as the global defines screen sends its list.
        /// </summary>
        private void SaveGlobalDefines(GlobalDefineDto define)
        {
            var list = GlobalDefines();
            list.GlobalDefines.Add(define);
            var response = Call<GlobalDefineCommandService, SaveResponse>(s => s.SaveGlobalDefines(new SaveGlobalDefinesRequest { GlobalDefineList = list }));
            Assert.True(response.Success);
        }

        private List<ProjectMessageTypes.ProjectMessage> ProjectMessages() =>
            _server.Read(scope => scope.Resolve<IProjectMessagesQueryDomainService>().GetProjectMessages(_server.CurrentProjectId));

        private Guid[] Matrices() => _server.Read(scope => scope.Resolve<IMatricesRepository>().GetForRead(_server.CurrentProjectId)).ItemsById.Keys.ToArray();

        /// <summary>
        /// One call as the host makes it; then waits for the calculations the call scheduled.
        /// </summary>
        private TResponse Call<TService, TResponse>(Func<TService, TResponse> call)
        {
            var response = _server.Read(scope => call(scope.Resolve<TService>()));
            _server.ExecuteAndCalculate(scope => response);
            return response;
        }

        private Guid CreateProject()
        {
            string failure = null;
            var project = _server.Execute(scope => scope.Resolve<IProjectManagementDomainService>().CreateNewProject(new CreateProjectDto { ProjectName = "Commands " + Guid.NewGuid() }, out failure));
            Assert.True(project != null, failure);
            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().CalculateProject(project.Id));
            return project.Id;
        }
    }
}
