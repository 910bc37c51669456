/*
 * Calls the server's command services and reads back what they stored, using a shared
 * ServerContainer fixture. _server.CurrentProjectId is the shared state: Call and most helpers
 * read it, so a test sets it to a new project before its first call. Domain services called
 * directly take the project id as an argument instead. Call resolves a service, runs one method
 * and then waits for the calculations it scheduled, so later reads through repositories and query
 * services see calculated results. The private helpers build resources, lines, estimates,
 * spreadsheets and logins for the tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ProjectMessageTypes.GlobalDefines;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Command;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Query;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using Calretec.ExpertEstimation.WebServices.Metrics;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using OfficeOpenXml;
using Xunit;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// The server's command services, each call resolved in its own lifetime scope as the WCF host
    /// resolves it, with the project of the call's context.
    /// </summary>
    [Collection("Server container")]
    public class CommandServiceTests : IClassFixture<ServerContainer>
    {
        /// <summary>
        /// One container serves the whole class. Each test makes its own project with a GUID in the
        /// name, so names never clash across tests.
        /// </summary>
        private readonly ServerContainer _server;

        public CommandServiceTests(ServerContainer server)
        {
            _server = server;
        }

        [Fact]
        public void A_removed_matrix_is_reinserted_from_the_removal_answer()
        {
            // Set before the first Call, because the command service takes the project from the
            // call context rather than from the request.
            _server.CurrentProjectId = CreateProject();
            // An empty request adds one matrix; Single checks that the answer holds only that one.
            var matrixId = Call<MatricesCommandService, AddMatrixResponse>(s => s.AddMatrix(new AddMatrixRequest())).AddedItems.Single().Id;

            // The removal answer's ReInsertModels are kept and later sent back unchanged.
            var removed = Call<MatricesCommandService, RemoveMatricesResponse>(s => s.RemoveMatrices(new RemoveMatricesRequest { MatricesToRemove = { matrixId } }));
            Assert.Empty(Matrices());

            Call<MatricesCommandService, ReInsertMatricesResponse>(s => s.ReInsertMatrices(new ReInsertMatricesRequest { MatricesToAdd = removed.ReInsertModels }));
            // The same id comes back, not a new one.
            Assert.Equal(new[] { matrixId }, Matrices());
        }

        /// <summary>
        /// A reinserted template's calendar still points at its own classifications: they keep the
        /// ids the removal answer carries.
        /// </summary>
        [Fact]
        public void A_removed_calculation_template_is_reinserted_with_its_calendar_on_its_classifications()
        {
            _server.CurrentProjectId = CreateProject();
            var templateId = Call<ResourceCalculationTemplateCommandService, AddResourceCalculationTemplateResponse>(s => s.AddResourceCalculationTemplate(new AddResourceCalculationTemplateRequest())).NewTemplate.Id;

            var removed = Call<ResourceCalculationTemplateCommandService, RemoveResourceCalculationTemplatesResponse>(s => s.RemoveResourceCalculationTemplates(new RemoveResourceCalculationTemplatesRequest { TemplateIdsToRemove = { templateId } }));
            Call<ResourceCalculationTemplateCommandService, ReinsertResourceCalculationTemplatesResponse>(s => s.ReinsertResourceCalculationTemplates(new ReinsertResourceCalculationTemplatesRequest { CalculationTemplatesToReinsert = removed.ReInsertModels }));

            var template = _server.Read(scope => scope.Resolve<IResourceCalculationTemplatesRepository>().GetForRead(_server.CurrentProjectId)).Items.Single(t => t.Id == templateId);
            // Assert.Equal on sequences also checks order, so the calendar line's classification
            // keys must come in the same order as the template's classifications.
            Assert.Equal(template.PenaltyRateClassificationList.Items.Select(c => c.Id), template.TemplateCalendar.Lines.Single().PenaltyRateClassificationValues.Keys);
        }

        /// <summary>
        /// A reinserted template's calculation sheet keeps its managed defines: the removal answer
        /// carries them.
        /// </summary>
        [Fact]
        public void A_removed_calculation_template_is_reinserted_with_its_sheets_managed_defines()
        {
            _server.CurrentProjectId = CreateProject();
            var templateId = Call<ResourceCalculationTemplateCommandService, AddResourceCalculationTemplateResponse>(s => s.AddResourceCalculationTemplate(new AddResourceCalculationTemplateRequest())).NewTemplate.Id;
            // One managed define, Crew at 4, is saved first so the removal answer has a define to
            // carry.
            Call<ResourceCalculationTemplateCommandService, UpdateManagedDefinesResponse>(s => s.UpdateManagedDefines(new UpdateManagedDefinesRequest
            {
                TemplateId = templateId,
                UpdatedManagedDefines = new ManagedDefineListDto(0, new List<ManagedDefineDto> { new ManagedDefineDto(1, "Crew", "Crew size", 4m, null, Guid.Empty, null, null, null) })
            }));

            var removed = Call<ResourceCalculationTemplateCommandService, RemoveResourceCalculationTemplatesResponse>(s => s.RemoveResourceCalculationTemplates(new RemoveResourceCalculationTemplatesRequest { TemplateIdsToRemove = { templateId } }));
            Call<ResourceCalculationTemplateCommandService, ReinsertResourceCalculationTemplatesResponse>(s => s.ReinsertResourceCalculationTemplates(new ReinsertResourceCalculationTemplatesRequest { CalculationTemplatesToReinsert = removed.ReInsertModels }));

            var template = _server.Read(scope => scope.Resolve<IResourceCalculationTemplatesRepository>().GetForRead(_server.CurrentProjectId)).Items.Single(t => t.Id == templateId);
            var define = Assert.Single(template.CalculationSheet.ManagedDefines.Defines);
            // Tuples compare field by field, so one assert checks both the name and the value.
            Assert.Equal(("Crew", 4m), (define.Name, define.Value));
        }

        [Fact]
        public void A_removed_metric_is_answered_and_gone()
        {
            _server.CurrentProjectId = CreateProject();
            // The DTO is given Guid.Empty, and the id used for removal is read back from
            // NewMetric.
            var metric = Call<MetricCommandService, AddMetricResponse>(s => s.AddMetric(new AddMetricRequest(new MetricDto(Guid.Empty, "Area", "Floor area")))).NewMetric;

            var removed = Call<MetricCommandService, RemoveMetricsResponse>(s => s.RemoveMetrics(new RemoveMetricsRequest(new[] { metric.Id })));

            // The answer carries the removed metric itself, found here by its name.
            Assert.Equal("Area", Assert.Single(removed.RemovedMetrics).Name);
            Assert.Empty(_server.Read(scope => scope.Resolve<IMetricRepository>().GetForRead(_server.CurrentProjectId)).Items);
        }

        [Fact]
        public void A_take_off_set_added_by_its_command_is_in_the_project()
        {
            _server.CurrentProjectId = CreateProject();

            var takeOffSetId = Call<TakeOffSetCommandService, AddTakeOffSetResponse>(s => s.AddTakeOffSet(new AddTakeOffSetRequest())).TakeOffSetId;

            // A new project has no take off sets, so the one added must be the only one listed.
            Assert.Equal(takeOffSetId, Assert.Single(_server.Read(scope => scope.Resolve<ITakeOffSetQueryDomainService>().GetAllForProject(_server.CurrentProjectId))).Id);
        }

        [Fact]
        public void A_take_off_attribute_added_is_listed_for_its_project()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var takeOffSetId = Call<TakeOffSetCommandService, AddTakeOffSetResponse>(s => s.AddTakeOffSet(new AddTakeOffSetRequest())).TakeOffSetId;
            var name = "Level " + Guid.NewGuid();

            // The attribute name carries a GUID, so the distinct list gathered across the given
            // projects cannot match an attribute from another test.
            Call<TakeOffCommandService, SetTakeOffAttributesResponse>(s => s.SaveTakeOffAttributes(new SaveTakeOffAttributesRequest
            {
                TakeOffAttributes = new TakeOffAttributeMetadataListDto { TakeOffId = takeOffSetId, TakeOffAttributes = { new TakeOffAttributeMetadataDto(Guid.NewGuid(), name, "", 1) } }
            }));

            Assert.Contains(name, _server.Read(scope => scope.Resolve<ITakeOffAttributeCacheManager>().GetAllDistinctTakeOffAttributes(new[] { projectId })).Select(a => a.Name));
        }

        [Fact]
        public void A_to_do_list_sent_whole_is_stored()
        {
            _server.CurrentProjectId = CreateProject();
            // The item is built complete, and the list is sent whole with only this item in it.
            var item = new TodoListItemDto(Guid.NewGuid(), new DateTime(2027, 1, 4), "Check rates", "estimator", null, null, "estimator", 1, "");

            Call<TodoListCommandService, UpdateToDoListItemsResponse>(s => s.UpdateTodoListItems(new UpdateToDoListItemsRequest { ToDoList = new TodoListDto { Items = { item } } }));

            // Single also shows that the new project held no to-do items before.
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

            // RATE is never saved in this project, so the lookup by name fails.
            var response = Call<SpreadsheetLinksCommandService, SyncElementsLinkedToSpreadsheetsResponse>(s => s.SyncElementsLinkedToSpreadsheets(new SyncElementsLinkedToSpreadsheetsRequest
            {
                GlobalDefineElements = { new GlobalDefineElement { GlobalDefineName = "RATE" } }
            }));

            // One answer element comes back for the one element sent, marked unsuccessful, and the
            // reason goes to Warnings.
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
            // The line has quantity 10 but no estimate, and the mapper below is given no result
            // for it: the state of a line added since the last calculation.
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(itemId, null, 10m, false) }));
            var items = _server.Read(scope => scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId)).ItemsById.Values;

            // Empty results, a resource usage calculator with no results and an empty dictionary
            // are passed, so the row is built from the item alone.
            var rows = _server.Read(scope => scope.Resolve<ICostSummaryItemReportDtoDomainService>().MapCostSummaryItems(projectId, items.ToList(),
                Array.Empty<Entities.CostSchedule.ICostScheduleItemCalculationResult>(), new ResourceUsageCalculator(Array.Empty<Calretec.ExpertEstimation.Interfaces.IBaseResourceCalculationResult>()),
                new Dictionary<Guid, string>(), new FormattingDto()));

            // The row exists and is counted toward the total.
            Assert.True(Assert.Single(rows).ContributesToTotal);
        }

        /// <summary>
        /// A line's result carries its estimate's escalation apart from the item's: 20 of the
        /// resource's 30 escalate in the estimate.
        /// </summary>
        [Fact]
        public void A_line_result_carries_its_estimates_escalation_apart_from_the_items()
        {
            _server.CurrentProjectId = CreateProject();
            var resource = AddResource("FITTER", 55m);
            var line = AddLines(1)[0];
            PriceLine(line, 2m, resource, 1m);
            // The escalation result is built in memory for this line, with no escalation
            // calculation run; its two values are the ones CreateResultDto must keep apart.
            var escalation = new Entities.EscalationAggregate.EscalationScheduleItemResult(line, new Entities.EscalationAggregate.EscalatedResourceValue(), new Entities.EscalationAggregate.EscalatedResourceValue(), false);
            escalation.CostEstimateResourceEscalationValues.AddValue(resource, new DateTime(2027, 1, 4), 20m);
            escalation.ItemTotalResourceEscalationValues.AddValue(resource, new DateTime(2027, 1, 4), 30m);
            // The line's calculated result comes from the store, priced at 2 × 1 hour × 55.
            var result = _server.Read(scope => scope.Resolve<IDirectCostScheduleCalculationResultsRepository>().GetForRead(_server.CurrentProjectId)).ItemsById[line];

            // The escalation object is passed straight in, while the null and empty arguments
            // leave the other inputs out.
            var dto = _server.Read(scope => scope.Resolve<ICostScheduleDtoDomainService>().CreateResultDto<Entities.CostSchedule.IDirectCostScheduleItemCalculationResult, Calretec.ExpertEstimation.Dtos.CostSchedules.DirectCostScheduleItemResultDto>(
                result, null, null, new Dictionary<string, Guid>(), escalation));

            // The 30 is the item's total escalation and the 20 is the estimate's share; each lands
            // in its own dictionary under the resource id.
            Assert.Equal(30m, dto.EscalationTotalByResourceId[resource]);
            Assert.Equal(20m, dto.CostEstimateEscalationTotalByResourceId[resource]);
        }

        [Fact]
        public void A_spreadsheet_added_is_answered_as_stored()
        {
            _server.CurrentProjectId = CreateProject();

            // The value 42.75 goes in cell B2 of sheet Rates, named PIERRATE.
            var response = AddSpreadsheet("PIERRATE", 42.75m);

            // If the save fails, the rejection reasons become the assert message.
            Assert.True(response.Success, string.Join("; ", response.ReasonsWhySaveWasRejected));
            // The stored attachment holds exactly one named cell, taken from the workbook's names.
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

            // SPANS is 7 but is linked to PIERRATE, which holds 42.75, so the two values differ.
            SaveGlobalDefines(new GlobalDefineDto { Name = "SPANS", Value = 7m, SpreadsheetId = spreadsheetId, SpreadsheetNamedReference = "PIERRATE" });
            // Saved after the out-of-sync define. SaveGlobalDefines re-reads the list first, so
            // this save carries SPANS along with RATE.
            SaveGlobalDefines(new GlobalDefineDto { Name = "RATE", Value = 3m });

            // Sorting keeps the check independent of the stored order.
            Assert.Equal(new[] { "RATE", "SPANS" }, GlobalDefines().GlobalDefines.Select(d => d.Name).OrderBy(n => n));
            // There is one out-of-sync message, for SPANS; RATE has no link.
            Assert.Single(ProjectMessages().OfType<GlobalDefineValueOutOfSyncProjectMessage>());
        }

        [Fact]
        public void The_api_lists_the_global_defines_below_a_value()
        {
            _server.CurrentProjectId = CreateProject();
            SaveGlobalDefines(new GlobalDefineDto { Name = "RATE", Value = 3m });
            SaveGlobalDefines(new GlobalDefineDto { Name = "SPANS", Value = 7m });

            // ValueLessThan 5 keeps RATE at 3 and leaves out SPANS at 7.
            var defines = _server.Read(scope => scope.Resolve<Services.API.APIv2.IApiQueryDomainService>()
                .GetProjectGlobalDefines(new GlobalDefinesRequestModel { ProjectId = _server.CurrentProjectId, ValueLessThan = 5m }));

            Assert.Equal("RATE", Assert.Single(defines.GlobalDefineResponseModelList).Name);
        }

        [Fact]
        public void A_global_define_save_based_on_an_older_list_version_is_refused_with_its_reason()
        {
            _server.CurrentProjectId = CreateProject();
            // This list is read before RATE is saved, so it is one version behind once that save
            // goes through.
            var list = GlobalDefines();
            SaveGlobalDefines(new GlobalDefineDto { Name = "RATE", Value = 3m });
            // The old list still lacks RATE. Sending it with SPANS added is refused, and the
            // message names the change made by someone else.
            list.GlobalDefines.Add(new GlobalDefineDto { Name = "SPANS", Value = 7m });

            // The refusal comes out of the service call as an exception, not as an unsuccessful
            // response.
            var refused = Assert.Throws<ExpertEstimationException>(() => Call<GlobalDefineCommandService, SaveResponse>(s => s.SaveGlobalDefines(new SaveGlobalDefinesRequest { GlobalDefineList = list })));
            Assert.Contains("modified by another user", refused.Message);
        }

        [Fact]
        public void An_overhead_line_formula_error_stays_in_the_project_messages()
        {
            var projectId = CreateProject();
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
                .AddOverheadCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];

            // "2 *" has nothing after the operator, so the formula cannot be evaluated.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateFormulas(projectId, 1, new[] { new UpdateOverheadCostScheduleItemFormulaRequestDto { Id = itemId, Formula = "2 *" } }));

            // ProjectMessages reads CurrentProjectId, so it is set here even though the steps
            // above took the id directly.
            _server.CurrentProjectId = projectId;
            Assert.Equal(itemId, Assert.Single(ProjectMessages().OfType<OverheadCostScheduleExceptionProjectMessage>()).EntityId);
        }

        [Fact]
        public void A_deleted_project_is_reported_missing()
        {
            var projectId = CreateProject();

            // DeleteProjects takes its ids from the request, so this test never sets
            // CurrentProjectId.
            var deleted = Call<ProjectManagementCommandService, DeleteProjectsResponse>(s => s.DeleteProjects(new DeleteProjectsRequest { ProjectIds = { projectId } }));

            // If the deletion fails, the result's message becomes the assert message.
            Assert.True(deleted.DeletionResults[projectId].Success, deleted.DeletionResults[projectId].Message);
            Assert.False(_server.Read(scope => scope.Resolve<ProjectDetectiveQueryService>().Exists(new ProjectDetectiveExistsRequest { ProjectId = projectId })).Exists);
            // Deleting the same id again does not throw; the per-project result carries the reason
            // instead.
            var again = Call<ProjectManagementCommandService, DeleteProjectsResponse>(s => s.DeleteProjects(new DeleteProjectsRequest { ProjectIds = { projectId } }));
            Assert.Equal("This project could not be deleted as it no longer exists on the server.", again.DeletionResults[projectId].Message);
        }

        /// <summary>
        /// Builds a one-sheet workbook in memory with EPPlus, names cell B2, and uploads the bytes
        /// as rates.xlsx through the attachment command service.
        /// </summary>
        private AddSpreadsheetSaveResponse AddSpreadsheet(string cellName, decimal value)
        {
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Rates");
                sheet.Cells["B2"].Value = value;
                package.Workbook.Names.Add(cellName, sheet.Cells["B2"]);
                // The bytes are taken inside the using block, before the package is disposed.
                var bytes = package.GetAsByteArray();
                return Call<ProjectAttachmentCommandService, AddSpreadsheetSaveResponse>(s => s.AddSpreadsheet(new UploadSpreadsheetRequest { Filename = "rates.xlsx", ByteArray = bytes }));
            }
        }

        private Entities.ProjectAttachmentsAggregate.IProjectAttachment[] Spreadsheets() =>
            _server.Read(scope => scope.Resolve<IProjectAttachmentRepository>().GetForRead(_server.CurrentProjectId)).Items.ToArray();

        /// <summary>
        /// The request names no project, so the query service answers for the current project of
        /// the call context.
        /// </summary>
        private GlobalDefineListDto GlobalDefines() =>
            _server.Read(scope => scope.Resolve<GlobalDefineQueryService>().GetGlobalDefines(new GetGlobalDefinesRequest())).GlobalDefineList;

        /// <summary>
        /// Saves the stored defines with one more, as the global defines screen sends its list.
        /// </summary>
        private void SaveGlobalDefines(GlobalDefineDto define)
        {
            // Re-reading first gives the list the server's current version, so each save builds on
            // the last one; a list read earlier is refused, as the test on older list versions
            // shows.
            var list = GlobalDefines();
            list.GlobalDefines.Add(define);
            var response = Call<GlobalDefineCommandService, SaveResponse>(s => s.SaveGlobalDefines(new SaveGlobalDefinesRequest { GlobalDefineList = list }));
            // A false Success would mean the define was not stored, so the calling test fails
            // here.
            Assert.True(response.Success);
        }

        /// <summary>
        /// A code allocated an overhead line that turns Rate Only has a warning for it; once the
        /// allocation is removed, a direct line allocated to the code reviews the code set warnings
        /// and the overhead line's goes.
        /// </summary>
        [Fact]
        public void A_code_review_drops_the_warning_for_an_overhead_line_no_longer_allocated()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var overheadLine = AddOverheadLine();
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(overheadLine, null, 10m, false) }));
            var directLine = AddLines(1)[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(directLine, null, 10m, false) }));
            // A new code set and a code inside it, both read from the responses, receive the
            // allocations below.
            var codeSetId = Call<CodeSetCommandService, AddCodeSetResponse>(s => s.AddCodeSet(new AddCodeSetRequest())).CodeSetId;
            var codeId = Call<CodeCommandService, AddCodeResponse>(s => s.AddCode(new AddCodeRequest { CodeSetId = codeSetId })).NewCode.Id;
            // The overhead line is allocated whole (1) to the code; the result is kept so that
            // exact allocation can be removed later.
            var added = Call<CodeCommandService, AddOverheadCostScheduleItemAllocationsResponse>(s => s.AddOverheadCostScheduleItemAllocations(new AddOverheadCostScheduleItemAllocationsRequest
            {
                Allocations = new AddOverheadCostScheduleAllocationsDto { CodeSetId = codeSetId, CodeId = codeId, ItemAllocations = { [overheadLine] = 1m } }
            })).UpdateAllocationsResult;
            // Turning the allocated line Rate Only produces the warning asserted next, with the
            // line as its child entity.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>().UpdateItemTypes(projectId, 1,
                new[] { new UpdateOverheadCostScheduleItemItemTypesRequestDto { Id = overheadLine, ItemType = CostScheduleItemType.RateOnly } }));
            Assert.Equal(overheadLine, Assert.Single(ProjectMessages().OfType<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage>()).ChildEntityId);
            // The warnings are checked again only after the direct allocation that follows.
            Call<CodeCommandService, RemoveOverheadCostScheduleItemAllocationsResponse>(s => s.RemoveOverheadCostScheduleItemAllocations(new RemoveOverheadCostScheduleItemAllocationsRequest { AllocationsToRemove = { added } }));

            Call<CodeCommandService, AddDirectCostScheduleItemAllocationsResponse>(s => s.AddDirectCostScheduleItemAllocations(new AddDirectCostScheduleItemAllocationsRequest
            {
                DirectCostScheduleItemAllocations = new AddDirectScheduleAllocationsDto
                {
                    CodeSetId = codeSetId, CodeId = codeId,
                    DirectScheduleItemAllocations = new[] { new AddDirectScheduleAllocationDto { ScheduleItemId = directLine, AllocatedPercentage = 1m, AllocationType = CodeAllocationType.CostAndIncome } }
                }
            }));

            Assert.Empty(ProjectMessages().OfType<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage>());
        }

        /// <summary>
        /// An overhead line's tokenised named cell reference is resolved when its defines are saved,
        /// though the save also announces a direct cost define change first: {lineNumber}_RATE is
        /// 1_RATE on line 1.
        /// </summary>
        [Fact]
        public void An_overhead_lines_saved_define_has_its_tokenised_named_cell_resolved()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var overheadLine = AddOverheadLine();

            // The request names the overhead line, not its estimate; the estimate is found from
            // the line below.
            Call<CostEstimateCommandService, SaveManagedDefinesResponse>(s => s.SaveManagedDefines(new SaveManagedDefinesRequest
            {
                CostEstimateId = overheadLine, ManagedDefineArea = ManagedDefinesArea.OverheadCostItemCostEstimate,
                ManagedDefineList = new ManagedDefineListDto { ManagedDefines = { new ManagedDefineDto { OrderNumber = 1, Name = "RATE", Value = 1m, TokenisedSpreadsheetNamedReference = "{lineNumber}_RATE" } } }
            }));

            // The line's CostEstimateId leads to its estimate in the overhead cost estimate
            // repository.
            var costEstimateId = _server.Read(scope => scope.Resolve<IOverheadCostScheduleRepository>().GetForRead(projectId)).ItemsById[overheadLine].CostEstimateId;
            var define = _server.Read(scope => scope.Resolve<IOverheadCostEstimateAggregateRepository>().GetForRead(projectId)).ItemsById[costEstimateId].ManagedDefines.Defines.Single();
            Assert.Equal("1_RATE", define.SpreadsheetNamedReference);
        }

        /// <summary>
        /// A removed overhead line takes its estimate, and the estimate's formula error, with it.
        /// </summary>
        [Fact]
        public void A_removed_overhead_line_takes_its_estimate_warning_with_it()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var overheadLine = AddOverheadLine();
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(overheadLine, null, 10m, false) }));
            // A Rate estimate whose only line holds the incomplete formula "2 *".
            Call<CostEstimateCommandService, UpdateOverheadCostScheduleItemCostEstimateResponse>(s => s.UpdateOverheadCostScheduleItemCostEstimate(new UpdateOverheadCostScheduleItemCostEstimateRequest
            {
                ScheduleItemId = overheadLine,
                UpdateCostEstimateDto = new UpdateCostEstimateDto
                {
                    Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate,
                    Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Formula = "2 *" } }
                }
            }));
            // The forced calculation evaluates the estimate, so the line's error is among the
            // project messages before the line is removed.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().ForceCalculateProject(projectId));
            Assert.Equal(overheadLine, Assert.Single(ProjectMessages().OfType<CostEstimateLineExceptionProjectMessage>()).EntityId);

            // The removal goes through the deletion domain service, and its calculations finish
            // before the messages are read again.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleDeletionDomainService>().RemoveItems(projectId, new[] { overheadLine }));

            Assert.Empty(ProjectMessages().OfType<CostEstimateLineExceptionProjectMessage>());
        }

        /// <summary>
        /// Messages of every kind for the current project; the tests filter them with OfType.
        /// </summary>
        private List<ProjectMessageTypes.ProjectMessage> ProjectMessages() =>
            _server.Read(scope => scope.Resolve<IProjectMessagesQueryDomainService>().GetProjectMessages(_server.CurrentProjectId));

        /// <summary>
        /// Each line's estimate is saved as the estimate screen's Save sends it: the first is still
        /// there after the second is saved, and both are priced by a forced calculation.
        /// </summary>
        [Fact]
        public void Estimates_saved_from_the_estimate_screen_are_stored()
        {
            _server.CurrentProjectId = CreateProject();
            var fitter = AddResource("FITTER", 55m);
            var lines = AddLines(2);
            // Quantities 2 and 3, with both lines set Finished.
            SetLine(lines[0], 2m);
            SetLine(lines[1], 3m);
            // Each save is a separate command with one line of 1 hour of FITTER at 55.
            SaveEstimate(lines[0], fitter, 1m);
            SaveEstimate(lines[1], fitter, 1m);

            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().ForceCalculateProject(_server.CurrentProjectId));

            // 2 × 1 × 55 = 110 and 3 × 1 × 55 = 165; a null would mean the line had no result.
            Assert.Equal(new decimal?[] { 110m, 165m }, lines.Select(Total));
        }

        /// <summary>
        /// A line allocated whole to a code as the allocation pane's Add sends it gives the code
        /// its labour.
        /// </summary>
        [Fact]
        public void A_line_allocated_to_a_code_gives_the_code_its_labour()
        {
            _server.CurrentProjectId = CreateProject();
            var line = AddLines(1)[0];
            // 8 units × 3 hours × 55 = 1320.
            PriceLine(line, 8m, AddResource("FITTER", 55m), 3m);
            var codeSetId = Call<CodeSetCommandService, AddCodeSetResponse>(s => s.AddCodeSet(new AddCodeSetRequest())).CodeSetId;
            var codeId = Call<CodeCommandService, AddCodeResponse>(s => s.AddCode(new AddCodeRequest { CodeSetId = codeSetId })).NewCode.Id;

            Call<CodeCommandService, AddDirectCostScheduleItemAllocationsResponse>(s => s.AddDirectCostScheduleItemAllocations(new AddDirectCostScheduleItemAllocationsRequest
            {
                DirectCostScheduleItemAllocations = new AddDirectScheduleAllocationsDto
                {
                    CodeSetId = codeSetId, CodeId = codeId,
                    DirectScheduleItemAllocations = new[] { new AddDirectScheduleAllocationDto { ScheduleItemId = line, AllocatedPercentage = 1m, AllocationType = CodeAllocationType.CostAndIncome } }
                }
            }));
            // The code allocation calculation is invoked by name for this code set before its
            // amounts are read.
            _server.ExecuteAndCalculate(scope => scope.Resolve<ICalculationDomainService>().InvokeCalculation(_server.CurrentProjectId, ScheduledCalculationType.CodeAllocation, new[] { codeSetId }));

            var code = _server.Read(scope => scope.Resolve<ICodeSetAllocationsRepository>().GetForRead(_server.CurrentProjectId)).Items.Single(c => c.CodeSetId == codeSetId).Items.Single(c => c.CodeId == codeId);
            // All 1320 of the line's labour goes to the code, because the allocation of 1 covers
            // the whole line.
            Assert.Equal(1320m, code.ResourceTypeAmount[ResourceType.Labour]);
        }

        [Fact]
        public void A_new_subcontractor_comparison_is_stored()
        {
            _server.CurrentProjectId = CreateProject();
            // Three lines are added, but only the first two go into the comparison.
            var lines = AddLines(3);

            // Select with an index names the items Item 0 and Item 1.
            var response = Call<SubcontractorComparisonCommandService, AddComparisonWithItemsResponse>(s => s.AddComparisonWithItems(new AddComparisonWithItemsRequest
            {
                NewComparison = new SubcontractorComparisonDto("Fendering"),
                NewItems = lines.Take(2).Select((l, i) => new SubcontractorComparisonCreationItemDto(l, "Item " + i, 1m, 1m, false)).ToArray()
            }));

            var comparison = Assert.Single(_server.Read(scope => scope.Resolve<ISubcontractorComparisonRepository>().GetForRead(_server.CurrentProjectId)).Comparisons);
            Assert.Equal(response.NewComparison.Id, comparison.Id);
            Assert.Equal("Fendering", comparison.Name);
            // Only the two lines sent become items.
            Assert.Equal(2, comparison.Items.Count());
        }

        /// <summary>
        /// A quoter's estimate line in italics, not underlined, keeps that style when the estimate
        /// is saved and when the removed quoter is reinserted.
        /// </summary>
        [Fact]
        public void A_quoters_italic_estimate_line_keeps_its_style_when_saved_and_reinserted()
        {
            _server.CurrentProjectId = CreateProject();
            // An empty request creates a comparison, and the quoter is added to it by id.
            var comparisonId = Call<QuotationCommandService, CreateQuotationComparisonResponse>(s => s.CreateQuotationComparison(new CreateQuotationComparisonRequest())).NewComparison.Id;
            var quoterId = Call<QuotationCommandService, AddQuoterResponse>(s => s.AddQuoter(new AddQuoterRequest { QuotationComparisonId = comparisonId })).NewQuoter.Id;
            Call<CostEstimateCommandService, UpdateQuotationCostEstimateResponse>(s => s.UpdateQuotationCostEstimate(new UpdateQuotationCostEstimateRequest
            {
                QuotationComparisonId = comparisonId, QuoterId = quoterId,
                UpdateCostEstimateDto = new UpdateCostEstimateDto
                {
                    Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate,
                    Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, IsItalics = true } }
                }
            }));
            // After the save the line is in italics and not underlined.
            Assert.Equal((true, false), QuoterLineStyle(quoterId));

            // The removal answer's ReInsertModels go straight back into the reinsert request.
            var removed = Call<QuotationCommandService, RemoveQuotersResponse>(s => s.RemoveQuoters(new RemoveQuotersRequest { QuotationComparisonId = comparisonId, IdsToRemove = { quoterId } }));
            Call<QuotationCommandService, ReinsertQuotersResponse>(s => s.ReinsertQuoters(new ReinsertQuotersRequest { QuotationComparisonId = comparisonId, QuotersToReinsert = removed.ReInsertModels }));

            Assert.Equal((true, false), QuoterLineStyle(quoterId));
        }

        [Fact]
        public void A_quotation_resource_linked_to_a_missing_resource_is_refused_naming_the_resource()
        {
            _server.CurrentProjectId = CreateProject();
            var comparisonId = Call<QuotationCommandService, CreateQuotationComparisonResponse>(s => s.CreateQuotationComparison(new CreateQuotationComparisonRequest())).NewComparison.Id;
            // A fresh GUID names no resource in the project.
            var missingResourceId = Guid.NewGuid();

            var refusal = Assert.Throws<ResourceNotFoundException>(() => Call<QuotationCommandService, UpdateQuotationResourcesResponse>(s => s.UpdateQuotationResources(new UpdateQuotationResourcesRequest
            {
                ComparisonId = comparisonId, Requests = { new QuotationComparisonResourceDto(Guid.NewGuid(), missingResourceId, 1m, 1) }
            })));

            // The message includes the missing resource's id.
            Assert.Contains(missingResourceId.ToString(), refusal.Message);
        }

        /// <summary>
        /// The italics and underline of the quoter's one estimate line.
        /// </summary>
        private (bool, bool) QuoterLineStyle(Guid quoterId)
        {
            // Searches every comparison in the project for the quoter; Single on its lines fails
            // if the estimate holds any line other than the one saved.
            var line = _server.Read(scope => scope.Resolve<IQuotationComparisonRepository>().GetForRead(_server.CurrentProjectId)).Comparisons
                .SelectMany(c => c.QuotationComparisonQuoterList.Quoters).Single(q => q.Id == quoterId).IndependentCostEstimate.Lines.Single();
            return (line.IsItalics, line.IsUnderlined);
        }

        /// <summary>
        /// A parent of 2 x 50 and 3 x 20 loses the 60 of the child that is deleted.
        /// </summary>
        [Fact]
        public void A_deleted_child_leaves_its_parents_total()
        {
            _server.CurrentProjectId = CreateProject();
            var resource = AddResource("LABOURER", 10m);
            var lines = AddLines(3);
            // The second and third lines are indented under the first, which makes it their
            // parent.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().IndentScheduleItems(_server.CurrentProjectId, lines.Skip(1), null));
            // 2 × 5 hours × 10 = 100 here, and 3 × 2 × 10 = 60 on the next line.
            PriceLine(lines[1], 2m, resource, 5m);
            PriceLine(lines[2], 3m, resource, 2m);
            // The parent is never priced, so it totals its children: 100 + 60.
            Assert.Equal(160m, Total(lines[0]));

            // Call waits for the recalculation the removal schedules.
            Call<DirectCostScheduleCommandService, RemoveDirectScheduleItemsResponse>(s => s.RemoveScheduleItems(new RemoveDirectScheduleItemsRequest { Ids = { lines[2] } }));

            // Only 100 remains, and the removed line has no result left, so Total gives null.
            Assert.Equal(100m, Total(lines[0]));
            Assert.Null(Total(lines[2]));
        }

        /// <summary>
        /// A rate-only line without a quantity (a text line) that has no result among the results
        /// the export is given, as a line not yet calculated, still gets its Jobpac row.
        /// </summary>
        [Fact]
        public void A_rate_only_text_line_without_a_result_is_mapped_to_its_jobpac_row()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var lineId = AddLines(1)[0];
            // The line is made Rate Only and never given a quantity.
            Call<DirectCostScheduleCommandService, UpdateDirectCostScheduleItemTypesResponse>(s => s.UpdateItemTypes(new UpdateDirectCostScheduleItemTypesRequest { UpdateItemTypesRequests =
            {
                new UpdateDirectCostScheduleItemItemTypesRequestDto { Id = lineId, ItemType = CostScheduleItemType.RateOnly }
            } }));
            // The mapping context needs a code set, so a new empty one is used.
            var codeSetId = Call<CodeSetCommandService, AddCodeSetResponse>(s => s.AddCodeSet(new AddCodeSetRequest())).CodeSetId;

            // The context is built by hand: only the direct items and the code set come from the
            // store, and every result list is empty, so the line has no result to map from.
            var rows = _server.Read(scope => scope.Resolve<IProjectMapper>().Map(new JobpacExportContext(
                new IUpdatableResource[0], new IResourceCalculationResult[0],
                scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId).ItemsById.Values, new Entities.CostSchedule.ICostScheduleItemCalculationResult[0],
                new Entities.OverheadCostScheduleAggregate.IOverheadCostScheduleItem[0], new Entities.CostSchedule.ICostScheduleItemCalculationResult[0],
                new IUpdatableCostEstimate[0], new ICostEstimateCalculationResult[0], new Dictionary<Guid, Entities.SpreadResultsAggregate.IDirectCostScheduleItemSpreadResult>(),
                scope.Resolve<ICodeSetRepository>().GetForRead(projectId).Items.Single(c => c.Id == codeSetId), new Dictionary<Guid, string>())).Rows);

            // Single checks that the line yields exactly one row, with item type "RO".
            Assert.Equal("RO", Assert.Single(rows).JobpacItemType);
        }

        /// <summary>
        /// The export dialog sends no code set for a project that has none.
        /// </summary>
        [Fact]
        public void A_project_without_a_code_set_is_exported_to_jobpac()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            // One Finished line of quantity 2, with no estimate.
            SetLine(AddLines(1)[0], 2m);

            // Null is passed for the code set.
            var rows = _server.Read(scope => scope.Resolve<IJobpacExportDomainService>().ExportProjectInternal(projectId, null, new Dictionary<Guid, string>())).Rows;

            // The first row carries the line's quantity of 2.
            Assert.Equal(2m, rows.First().Quantity);
        }

        /// <summary>
        /// A spread group's first line, a provisional sum excluded from the project and set to
        /// receive no margin, leaves the group's pool flags to its included line, which takes the
        /// whole fixed margin.
        /// </summary>
        [Fact]
        public void A_spread_group_takes_its_pool_flags_from_its_included_lines()
        {
            var projectId = _server.CurrentProjectId = CreateProject();
            var lines = AddLines(2);
            // The second line costs 10 × 2 × 50 = 1000.
            PriceLine(lines[1], 10m, AddResource("FITTER", 50m), 2m);
            // The first line is given a quantity but no estimate.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(lines[0], null, 10m, false) }));
            Call<DirectCostScheduleCommandService, DirectCostScheduleUpdateNominationsResponse>(s => s.UpdateNominations(new UpdateDirectCostScheduleNominationsRequest { Requests =
            {
                new UpdateDirectCostScheduleItemNominationRequestDto { Id = lines[0], ReceivesOverhead = true, ReceivesPreAdjustments = true, ReceivesPostAdjustments = true, ReceivesRiskAndOpportunities = true, ReceivesHidden = true }
            } }));
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateProvisionalSums(projectId, 1,
                new[] { new UpdateDirectCostScheduleItemProvisionalSumRequestDto { Id = lines[0], ProvisionalSum = 500m } }));
            // The first line is excluded from the project after being made a provisional sum of
            // 500.
            Call<DirectCostScheduleCommandService, UpdateDirectCostScheduleExcludeFromProjectResponse>(s => s.UpdateExcludedFromProject(new UpdateDirectCostScheduleExcludeFromProjectRequest { UpdateExcludeFromProjectRequests =
            {
                new UpdateDirectCostScheduleItemExcludeFromProjectRequestDto { Id = lines[0], ExcludedFromProject = true }
            } }));
            // One new group, which holds both lines once the allocation request below is sent.
            var groupId = Call<SpreadGroupCommandService, AddSpreadGroupResponse>(s => s.AddSpreadGroup(new AddSpreadGroupRequest())).AddedItems.Single().Id;
            Call<SpreadGroupCommandService, UpdateSpreadGroupAllocationResponse>(s => s.UpdateSpreadGroupAllocation(new UpdateSpreadGroupAllocationRequest
            {
                Requests = lines.Select(l => new UpdateSpreadGroupRequestDto(l, groupId)).ToList()
            }));

            // The fixed margin of 100 is set after the group is in place, so the spread that
            // follows includes it.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IMarginUpdateDomainService>().UpdateProjectMargins(projectId, new MarginDto { FixedMargin = 100m }));

            var spread = _server.Read(scope => scope.Resolve<ISpreadResultsRepository>().GetForRead(projectId)).ProjectSpreadResult;
            // 1000 + 100 = 1100: the included line takes the whole margin.
            Assert.Equal(1100m, spread.DirectCostScheduleItemSpreadResultsById[lines[1]].SellTotal);
        }

        /// <summary>
        /// One Windows and one Entra login under the same id, each redeemed by its own user: the
        /// administrator check answers for the login of the type asked.
        /// </summary>
        [Fact]
        public void The_administrator_check_answers_for_the_login_of_the_type_asked()
        {
            // Both logins share one id string, so only the authentication type tells them apart.
            var authId = Guid.NewGuid().ToString();
            var administrator = AddLogin(authId, AuthenticationType.ActiveDirectory);
            AddLogin(authId, AuthenticationType.EntraId);
            // This call, made for the first user only, is what makes the ActiveDirectory login
            // answer as administrator.
            _server.Execute(scope => scope.Resolve<ISecurityConfigurationUpdateDomainService>().SetUserGroups(administrator, true, new Guid[0]));

            Assert.True(_server.Read(scope => scope.Resolve<ISecurityConfigurationQueryDomainService>().IsUserAdministrator(authId, AuthenticationType.ActiveDirectory)).IsUserAdministrator);
            Assert.False(_server.Read(scope => scope.Resolve<ISecurityConfigurationQueryDomainService>().IsUserAdministrator(authId, AuthenticationType.EntraId)).IsUserAdministrator);
        }

        /// <summary>
        /// A new user redeems its invitation with a login of the given id and type.
        /// </summary>
        private Guid AddLogin(string authId, AuthenticationType authType)
        {
            var username = "user " + Guid.NewGuid();
            // CreateUser's result is not used; the lambda returns 0 so that Execute has a value to
            // return.
            _server.Execute(scope => { scope.Resolve<ISecurityConfigurationUpdateDomainService>().CreateUser(username); return 0; });
            // The id is looked up by the GUID-suffixed username, which no other user shares.
            var userId = _server.Read(scope => scope.Resolve<ISecurityConfigurationQueryDomainService>().GetUsers()).Single(u => u.Username == username).Id;
            // This user's invitation code is then redeemed with the given id and type.
            var invitation = _server.Execute(scope => scope.Resolve<ISecurityConfigurationUpdateDomainService>().GetInvitationCodeForUser(userId));
            _server.Execute(scope => scope.Resolve<ISecurityConfigurationUpdateDomainService>().CreateLoginWithInvitation(authId, authType, invitation, username));
            return userId;
        }

        /// <summary>
        /// A labour resource charged per hr at the given base rate; its id is read from the
        /// creation response.
        /// </summary>
        private Guid AddResource(string name, decimal rate) => _server.ExecuteAndCalculate(scope => scope.Resolve<IBaseResourceCreationDomainService>().AddResource(_server.CurrentProjectId,
            new ResourceDto { Name = name, ResourceType = ResourceType.Labour, Unit = "hr", BaseRate = rate, CurrencyCode = "AUD" }, null)).NewResource.Id;

        /// <summary>
        /// Adds count new direct lines to the current project and returns their ids in NewItemIds
        /// order, which the tests index into.
        /// </summary>
        private Guid[] AddLines(int count) => _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
            .AddDirectCostScheduleItems(_server.CurrentProjectId, Guid.NewGuid(), count, CostEstimateCalculationMode.Quantity)).NewItemIds.ToArray();

        /// <summary>
        /// Adds one overhead line to the current project and returns its id.
        /// </summary>
        private Guid AddOverheadLine() => _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
            .AddOverheadCostScheduleItems(_server.CurrentProjectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];

        /// <summary>
        /// The line's quantity, the line Finished, and its estimate of hours per unit.
        /// </summary>
        private void PriceLine(Guid itemId, decimal quantity, Guid resourceId, decimal hours)
        {
            SetLine(itemId, quantity);
            SaveEstimate(itemId, resourceId, hours);
        }

        private void SetLine(Guid itemId, decimal quantity)
        {
            var projectId = _server.CurrentProjectId;
            // Quantity comes first, then Finished; each is its own command, and its calculations
            // finish before the next starts.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(itemId, null, quantity, false) }));
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateItemStates(projectId, 1,
                new[] { new UpdateDirectCostScheduleItemItemStatesRequestDto { Id = itemId, ItemState = CostScheduleItemState.Finished } }));
        }

        /// <summary>
        /// The estimate as the estimate screen's Save sends it, through the cost estimate command service.
        /// </summary>
        private void SaveEstimate(Guid itemId, Guid resourceId, decimal hours) =>
            Call<CostEstimateCommandService, UpdateDirectCostScheduleItemCostEstimateResponse>(s => s.UpdateDirectCostScheduleItemCostEstimate(new UpdateDirectCostScheduleItemCostEstimateRequest
            {
                ScheduleItemId = itemId,
                UpdateCostEstimateDto = new UpdateCostEstimateDto
                {
                    Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate,
                    Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, ResourceId = resourceId, Quantity = hours } }
                }
            }));

        /// <summary>
        /// Null when the item has no stored result, either because it is not calculated yet or
        /// because it was removed.
        /// </summary>
        private decimal? Total(Guid itemId) => _server.Read(scope => scope.Resolve<IDirectCostScheduleCalculationResultsRepository>().GetForRead(_server.CurrentProjectId))
            .ItemsById.TryGetValue(itemId, out var result) ? result.EstimatedTotal : null;

        /// <summary>
        /// The ids of the current project's matrices.
        /// </summary>
        private Guid[] Matrices() => _server.Read(scope => scope.Resolve<IMatricesRepository>().GetForRead(_server.CurrentProjectId)).ItemsById.Keys.ToArray();

        /// <summary>
        /// One call as the host makes it; then waits for the calculations the call scheduled.
        /// </summary>
        private TResponse Call<TService, TResponse>(Func<TService, TResponse> call)
        {
            // The service runs inside Read's scope, the one it was resolved in, and its response
            // is kept.
            var response = _server.Read(scope => call(scope.Resolve<TService>()));
            // The lambda hands back the response unchanged, so this step sends no command of its
            // own and is there only for ExecuteAndCalculate's wait.
            _server.ExecuteAndCalculate(scope => response);
            return response;
        }

        /// <summary>
        /// Creates a project named with a GUID, then runs its first calculation before returning
        /// its id.
        /// </summary>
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
