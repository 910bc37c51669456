using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Command;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// What the server's fact handlers keep up to date as a project's schedules, codes and defines
    /// change, each call made through the command services in its own lifetime scope.
    /// </summary>
    [Collection("Server container")]
    public class FactHandlerTests : IClassFixture<ServerContainer>
    {
        private readonly ServerContainer _server;

        public FactHandlerTests(ServerContainer server)
        {
            _server = server;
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
            var overheadLine = _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
                .AddOverheadCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(overheadLine, null, 10m, false) }));
            var directLine = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(directLine, null, 10m, false) }));
            var codeSetId = Call<CodeSetCommandService, AddCodeSetResponse>(s => s.AddCodeSet(new AddCodeSetRequest())).CodeSetId;
            var codeId = Call<CodeCommandService, AddCodeResponse>(s => s.AddCode(new AddCodeRequest { CodeSetId = codeSetId })).NewCode.Id;
            var added = Call<CodeCommandService, AddOverheadCostScheduleItemAllocationsResponse>(s => s.AddOverheadCostScheduleItemAllocations(new AddOverheadCostScheduleItemAllocationsRequest
            {
                Allocations = new AddOverheadCostScheduleAllocationsDto { CodeSetId = codeSetId, CodeId = codeId, ItemAllocations = { [overheadLine] = 1m } }
            })).UpdateAllocationsResult;
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>().UpdateItemTypes(projectId, 1,
                new[] { new UpdateOverheadCostScheduleItemItemTypesRequestDto { Id = overheadLine, ItemType = CostScheduleItemType.RateOnly } }));
            Assert.Equal(overheadLine, Assert.Single(ProjectMessages().OfType<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage>()).ChildEntityId);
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
            var overheadLine = _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
                .AddOverheadCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];

            Call<CostEstimateCommandService, SaveManagedDefinesResponse>(s => s.SaveManagedDefines(new SaveManagedDefinesRequest
            {
                CostEstimateId = overheadLine, ManagedDefineArea = ManagedDefinesArea.OverheadCostItemCostEstimate,
                ManagedDefineList = new ManagedDefineListDto { ManagedDefines = { new ManagedDefineDto { OrderNumber = 1, Name = "RATE", Value = 1m, TokenisedSpreadsheetNamedReference = "{lineNumber}_RATE" } } }
            }));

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
            var overheadLine = _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemCreationDomainService>()
                .AddOverheadCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(overheadLine, null, 10m, false) }));
            Call<CostEstimateCommandService, UpdateOverheadCostScheduleItemCostEstimateResponse>(s => s.UpdateOverheadCostScheduleItemCostEstimate(new UpdateOverheadCostScheduleItemCostEstimateRequest
            {
                ScheduleItemId = overheadLine,
                UpdateCostEstimateDto = new UpdateCostEstimateDto
                {
                    Mode = CostEstimateCalculationMode.Quantity, EstimateRepresents = EstimateRepresents.Rate,
                    Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Formula = "2 *" } }
                }
            }));
            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().ForceCalculateProject(projectId));
            Assert.Equal(overheadLine, Assert.Single(ProjectMessages().OfType<CostEstimateLineExceptionProjectMessage>()).EntityId);

            _server.ExecuteAndCalculate(scope => scope.Resolve<IOverheadCostScheduleDeletionDomainService>().RemoveItems(projectId, new[] { overheadLine }));

            Assert.Empty(ProjectMessages().OfType<CostEstimateLineExceptionProjectMessage>());
        }

        private List<ProjectMessageTypes.ProjectMessage> ProjectMessages() =>
            _server.Read(scope => scope.Resolve<IProjectMessagesQueryDomainService>().GetProjectMessages(_server.CurrentProjectId));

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
            var project = _server.Execute(scope => scope.Resolve<IProjectManagementDomainService>().CreateNewProject(new CreateProjectDto { ProjectName = "Messages " + Guid.NewGuid() }, out failure));
            Assert.True(project != null, failure);
            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().CalculateProject(project.Id));
            return project.Id;
        }
    }
}
