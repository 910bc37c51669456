using System;
using System.Collections.Generic;
using Autofac;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// A small project built through the domain services the server's command services call: one
    /// labour resource at 50 per hour and one direct cost item of quantity 10 whose estimate uses
    /// 2 hours of it per unit, so the item costs 10 x 2 x 50 = 1000.
    /// </summary>
    public class CalculationTests : IClassFixture<ServerContainer>
    {
        private readonly ServerContainer _server;

        public CalculationTests(ServerContainer server)
        {
            _server = server;
        }

        [Fact]
        public void EstimatedCostsOfASmallSchedule()
        {
            var projectId = CreateSmallProject();

            var estimatedCosts = _server.Read(scope => scope.Resolve<IEstimatedCostsRepository>().GetForRead(projectId)).ProjectEstimatedCosts;
            _server.Read(scope => { // PROBE
                var sched = scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId);
                foreach (var i in sched.ItemsById.Values) System.IO.File.AppendAllText("/tmp/hdt/probe.txt", $"item {i.Id} q={i.Quantity} f={i.Formula} est={i.CostEstimateId} type={i.ItemType}\n");
                foreach (var r in scope.Resolve<IDirectCostScheduleCalculationResultsRepository>().GetForRead(projectId).ItemsById.Values) System.IO.File.AppendAllText("/tmp/hdt/probe.txt", $"res {r.Id} q={r.Quantity} rate={r.EstimatedRate} tot={r.EstimatedTotal}\n");
                foreach (var e in scope.Resolve<IDirectCostEstimatesQueryDomainService>().GetCostEstimatesById(projectId).Values) System.IO.File.AppendAllText("/tmp/hdt/probe.txt", $"est {e.Id} mode={e.Mode} rep={e.EstimateRepresents} lines={System.Linq.Enumerable.Count(e.Lines)}\n");
                return 0; });

            Assert.Equal(1000m, estimatedCosts.DirectTotal);
            Assert.Equal(0m, estimatedCosts.OverheadTotal);
            Assert.Equal(1000m, estimatedCosts.ResourceTypeCosts[ResourceType.Labour].DirectTotal);
        }

        [Fact]
        public void DuplicateProjectNameIsRefused()
        {
            var name = "Duplicate " + Guid.NewGuid();
            CreateProject(name);

            string failure = null;
            var second = _server.Execute(scope => scope.Resolve<IProjectManagementDomainService>().CreateNewProject(new CreateProjectDto { ProjectName = name }, out failure));

            Assert.Null(second);
            Assert.Equal("Could not create project. A project with the same name already exists.", failure);
        }

        private Guid CreateProject(string name)
        {
            string failure = null;
            var project = _server.Execute(scope => scope.Resolve<IProjectManagementDomainService>().CreateNewProject(new CreateProjectDto { ProjectName = name }, out failure));
            Assert.True(project != null, failure);
            _server.ExecuteAndCalculate(scope => scope.Resolve<IProjectManagementDomainService>().CalculateProject(project.Id));
            return project.Id;
        }

        /// <summary>
        /// One command per unit of work, as the client sends them; each waits for the calculations
        /// it schedules.
        /// </summary>
        private Guid CreateSmallProject()
        {
            var projectId = CreateProject("Small " + Guid.NewGuid());
            var resourceId = _server.ExecuteAndCalculate(scope => scope.Resolve<IBaseResourceCreationDomainService>().AddResource(projectId,
                new ResourceDto { Name = "LABOURER", ResourceType = ResourceType.Labour, Unit = "hr", BaseRate = 50m, CurrencyCode = "AUD" }, null)).NewResource.Id;
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateFormulas(projectId, 1, new[] { new UpdateDirectCostScheduleItemFormulaRequestDto { Id = itemId, Formula = "10" } }));
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateCostEstimate(projectId, itemId, new UpdateCostEstimateDto
            {
                Mode = CostEstimateCalculationMode.Quantity,
                EstimateRepresents = EstimateRepresents.Rate,
                Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, ResourceId = resourceId, Quantity = 2m } }
            }));
            return projectId;
        }
    }
}
