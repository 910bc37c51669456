/*
 * Runs domain services against a shared ServerContainer fixture and checks the results stored
 * after the calculations each command schedules. Most tests start from CreateSmallProject, which
 * sends each step through ExecuteAndCalculate so that later reads see calculated costs, margins,
 * spreads and cash flow. Reads go through a repository's GetForRead in their own scope. Every
 * project name carries a new GUID, because the server refuses duplicate names, as
 * DuplicateProjectNameIsRefused shows. The last test works on a CalculationContext alone, without
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Update;
using UpdateStartAndFinishDatesRequestDto = Calretec.ExpertEstimation.Dtos.Activities.UpdateStartAndFinishDatesRequestDto;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Xunit;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    /// <summary>
    /// A small project built through the domain services the server's command services call: one
    /// labour resource at 50 per hour and one direct cost item of quantity 10 whose estimate uses
    /// 2 hours of it per unit, so the item costs 10 x 2 x 50 = 1000.
    /// </summary>
    [Collection("Server container")]
    public class CalculationTests : IClassFixture<ServerContainer>
    {
        /// <summary>
        /// The fixture is shared by every test in the class through IClassFixture, and projects
        /// left by one test stay for the next, so each test works only on projects it creates.
        /// </summary>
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

            Assert.Equal(1000m, estimatedCosts.DirectTotal);
            // The project has no overhead lines, so OverheadTotal stays 0 and Total equals
            // DirectTotal.
            Assert.Equal(0m, estimatedCosts.OverheadTotal);
            Assert.Equal(1000m, estimatedCosts.Total);
        }

        [Fact]
        public void FixedMarginIsAddedToTheProjectTotalAndSpreadToTheItem()
        {
            var projectId = CreateSmallProject();
            // ExecuteAndCalculate waits for the calculations the margin change schedules, so the
            // margins and the spread read below are up to date.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IMarginUpdateDomainService>().UpdateProjectMargins(projectId, new MarginDto { FixedMargin = 100m }));

            var margins = _server.Read(scope => scope.Resolve<IMarginResultsRepository>().GetForRead(projectId)).ProjectMarginResults;

            Assert.Equal(100m, margins.FixedMargin);
            // The 1000 of cost plus the 100 fixed margin.
            Assert.Equal(1100m, margins.ProjectTotal);

            // The spread carries the whole margin onto the only item.
            var spread = _server.Read(scope => scope.Resolve<ISpreadResultsRepository>().GetForRead(projectId)).ProjectSpreadResult;
            Assert.Equal(0m, spread.MisallocatedMargins);
            // Assert.Single also checks that the spread holds exactly one item result.
            Assert.Equal(1100m, Assert.Single(spread.DirectCostScheduleItemSpreadResultsById.Values).SellTotal);
        }

        /// <summary>
        /// Without margins the spread gives the item its cost as sell total and rate.
        /// </summary>
        [Fact]
        public void SpreadOfAnItemWithoutMargin()
        {
            var projectId = CreateSmallProject();

            var spread = _server.Read(scope => scope.Resolve<ISpreadResultsRepository>().GetForRead(projectId)).ProjectSpreadResult;

            Assert.True(spread.HasSpreadCalculationBeenPerformed);
            var itemSpread = Assert.Single(spread.DirectCostScheduleItemSpreadResultsById.Values);
            Assert.Equal(1000m, itemSpread.SellTotal);
            // The sell rate is the sell total over the quantity: 1000 / 10 = 100.
            Assert.Equal(100m, itemSpread.SellRate);
        }

        /// <summary>
        /// A scenario built from the cost schedule (one activity per item) is made active; the
        /// cash flow stages, run when the client asks for them, pay out the item's cost and earn its sell total.
        /// </summary>
        [Fact]
        public void CashFlowOfTheActiveScenario()
        {
            var projectId = CreateSmallProject();
            // First() needs the new project to come with at least one cash flow calendar; the
            // scenario uses it.
            var calendarId = _server.Read(scope => scope.Resolve<IProjectRepository>().GetForRead(projectId)).CashFlowSettings.Calendars.First().Id;
            // The scenario takes its activities from the cost schedule and is calculated from its
            // scheduled activities; its id is read from the creation response.
            var scenarioId = _server.ExecuteAndCalculate(scope => scope.Resolve<ICashFlowCreationDomainService>().CreateScenario(projectId, new CreateScenarioRequest
            {
                Name = "Scenario", ActivitySource = ActivitySource.CostSchedule, CalendarId = calendarId, CalculationMethod = CashFlowCalculationMethod.ScheduledActivities
            })).CashFlowScenario.Id;
            // The item's activity is moved to a fixed week, Monday to Saturday: five working days (the finish date is not worked).
            var activityId = _server.Read(scope => scope.Resolve<ICashFlowScenariosRepository>().GetForRead(projectId)).Scenarios.Single().Flatten().Single(a => a.ActivityType == ActivityType.Activity).Id;
            _server.ExecuteAndCalculate(scope => scope.Resolve<ICashFlowUpdateDomainService>().UpdateActivityStartAndFinishDates(projectId,
                new List<UpdateStartAndFinishDatesRequestDto> { new UpdateStartAndFinishDatesRequestDto(scenarioId, activityId, new DateTime(2027, 1, 4), new DateTime(2027, 1, 9)) }));
            // The scenario is made active after the date change; both steps finish their
            // calculations before the cash flow stages are invoked.
            _server.ExecuteAndCalculate(scope => scope.Resolve<ICashFlowUpdateDomainService>().SetActiveScenario(projectId, new SetActiveScenarioRequest(scenarioId)));
            // The resource usage stage runs before the cash flow stage, in array order; each runs
            // for this one scenario and is waited for before the next starts.
            foreach (var stage in new[] { ScheduledCalculationType.CashFlowResourceUsage, ScheduledCalculationType.CashFlow })
                _server.ExecuteAndCalculate(scope => scope.Resolve<ICalculationDomainService>().InvokeCalculation(projectId, stage, new[] { scenarioId }));

            var dailyResults = _server.Read(scope => scope.Resolve<ICashFlowResultsRepository>().GetForRead(projectId)).DailyResults;

            // The cost sums to the item's 1000 over its working days. Income matches it because,
            // with no margin, the sell total equals the cost.
            Assert.Equal(1000m, dailyResults.Sum(d => d.TotalCost));
            Assert.Equal(1000m, dailyResults.Sum(d => d.TotalIncome));
        }

        /// <summary>
        /// A provisional sum is taken on an unfinished contributing item and refused on a finished one.
        /// </summary>
        [Fact]
        public void ProvisionalSumIsRefusedOnlyOnAFinishedItem()
        {
            var projectId = CreateSmallProject();
            // The small project's only item was set Finished as the last step of
            // CreateSmallProject; Single also checks that there is no other item.
            var finishedItemId = _server.Read(scope => scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId)).ItemsById.Keys.Single();
            // An item added after that is never set Finished, so it is the unfinished one in the
            // batch below.
            var newItemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];

            var response = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateProvisionalSums(projectId, 1, new[]
            {
                new UpdateDirectCostScheduleItemProvisionalSumRequestDto { Id = newItemId, ProvisionalSum = 500m },
                new UpdateDirectCostScheduleItemProvisionalSumRequestDto { Id = finishedItemId, ProvisionalSum = 500m }
            }));

            // Assert.Equal compares the key sequence, so the answer holds a failure for the
            // finished item and for no other.
            Assert.Equal(new[] { finishedItemId }, response.FailedUpdatedItems.Keys);
            // The accepted item's sum is stored even though the same batch contained a refusal.
            Assert.Equal(500m, _server.Read(scope => scope.Resolve<IDirectCostScheduleRepository>().GetForRead(projectId)).ItemsById[newItemId].ProvisionalSum);
        }

        [Fact]
        public void ResourceWithoutANameIsRefused()
        {
            var projectId = CreateProject("Nameless " + Guid.NewGuid());

            // The resource has a type and a currency but no Name. The call throws before it
            // returns, Assert.Throws catches the exception, and the text is checked word for word.
            var refused = Assert.Throws<ExpertEstimationException>(() => _server.Execute(scope => scope.Resolve<IBaseResourceCreationDomainService>()
                .AddResource(projectId, new ResourceDto { ResourceType = ResourceType.Material, CurrencyCode = "AUD" }, null)));
            Assert.Equal("A Resource Name is required to create a new Resource.", refused.Message);
        }

        /// <summary>
        /// A calculation scheduled while the scheduler's pass for another project is held up (here
        /// by a unit of work holding that project's calculations for writing) still runs once the
        /// pass is done, though nothing else is scheduled after it.
        /// </summary>
        [Fact]
        public void ACalculationScheduledBehindASlowPassStillRuns()
        {
            var heldProjectId = CreateProject("Held " + Guid.NewGuid());
            var projectId = CreateSmallProject();
            using (var held = new ManualResetEventSlim())
            {
                // The holder runs on its own thread with its own lifetime scope and unit of work,
                // taken from IoC.Container rather than through _server. It keeps the held
                // project's calculations for writing until it commits.
                var holder = Task.Run(() =>
                {
                    using (var scope = IoC.Container.BeginLifetimeScope())
                    using (var unitOfWork = scope.Resolve<IUnitOfWork>())
                    {
                        scope.Resolve<IProjectCalculationsRepository>().GetForWrite(heldProjectId, unitOfWork);
                        // Set only after GetForWrite returns, so the main thread goes on only once
                        // the hold is in place.
                        held.Set();
                        // The four seconds of holding cover both the scheduling and the margin
                        // update below, so both happen while the hold lasts.
                        Thread.Sleep(4000);
                        // The hold ends with this commit and the dispose that follows.
                        unitOfWork.Commit();
                    }
                });
                held.Wait();
                // The pass for the held project waits for its calculations; it schedules nothing more.
                _server.Execute(scope => scope.Resolve<IUnitOfWork>().ScheduleCalculation(heldProjectId, ScheduledCalculationType.UndefinedCalculator));
                // The pause gives the scheduler time to start its pass on the held project before
                // the margin change is scheduled.
                Thread.Sleep(500);
                // Execute is used rather than ExecuteAndCalculate, so the test does not block on
                // this calculation while the hold is still in place.
                _server.Execute(scope => scope.Resolve<IMarginUpdateDomainService>().UpdateProjectMargins(projectId, new MarginDto { FixedMargin = 100m }));
                // Waiting for the holder here means the hold is over before the margin result is
                // polled.
                holder.Wait();
            }

            // Polls for up to 30 seconds until the margin results show 1000 + 100 = 1100.
            // SpinUntil returns false if they never do, which fails the test.
            Assert.True(SpinWait.SpinUntil(() => _server.Read(scope => scope.Resolve<IMarginResultsRepository>().GetForRead(projectId)).ProjectMarginResults.ProjectTotal == 1100m, 30000));
        }

        [Fact]
        public void DuplicateProjectNameIsRefused()
        {
            var name = "Duplicate " + Guid.NewGuid();
            CreateProject(name);

            string failure = null;
            // On refusal, CreateNewProject returns null and gives its reason through the out
            // parameter.
            var second = _server.Execute(scope => scope.Resolve<IProjectManagementDomainService>().CreateNewProject(new CreateProjectDto { ProjectName = name }, out failure));

            Assert.Null(second);
            Assert.Equal("Could not create project. A project with the same name already exists.", failure);
        }

        /// <summary>
        /// Creates an empty project and runs its first calculation, so every test starts from a
        /// calculated project; if creation is refused, the failure text becomes the assert message.
        /// </summary>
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
            // The labour resource's id is taken from the response and used by the estimate line
            // below.
            var resourceId = _server.ExecuteAndCalculate(scope => scope.Resolve<IBaseResourceCreationDomainService>().AddResource(projectId,
                new ResourceDto { Name = "LABOURER", ResourceType = ResourceType.Labour, Unit = "hr", BaseRate = 50m, CurrencyCode = "AUD" }, null)).NewResource.Id;
            var itemId = _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemCreationDomainService>()
                .AddDirectCostScheduleItems(projectId, Guid.NewGuid(), 1, CostEstimateCalculationMode.Quantity)).NewItemIds[0];
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>()
                .UpdateQuantity(projectId, new List<UpdateQuantityRequestDto> { new UpdateQuantityRequestDto(itemId, null, 10m, false) }));
            // EstimateRepresents.Rate makes the line's 2 hours a per-unit figure, which the
            // quantity of 10 set just before then multiplies.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateCostEstimate(projectId, itemId, new UpdateCostEstimateDto
            {
                Mode = CostEstimateCalculationMode.Quantity,
                EstimateRepresents = EstimateRepresents.Rate,
                Lines = new List<CostEstimateLineDto> { new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, ResourceId = resourceId, Quantity = 2m } }
            }));
            // Finished is set last, after pricing; ProvisionalSumIsRefusedOnlyOnAFinishedItem
            // depends on this item being Finished.
            _server.ExecuteAndCalculate(scope => scope.Resolve<IDirectCostScheduleItemUpdateDomainService>().UpdateItemStates(projectId, 1,
                new[] { new UpdateDirectCostScheduleItemItemStatesRequestDto { Id = itemId, ItemState = CostScheduleItemState.Finished } }));
            return projectId;
        }

        [Fact]
        public void AFullCalculationMergedIntoASelectiveOneCalculatesEverything()
        {
            // A selective context: one id in its set, an empty dictionary and false.
            var stored = new CalculationContext(new HashSet<Guid> { Guid.NewGuid() }, new Dictionary<Guid, ISet<Guid>>(), false);

            // A context built from false alone counts as a full one. After the merge the stored
            // context is no longer selective, so the full request wins over the narrower one.
            stored.Merge(new CalculationContext(false));

            Assert.False(stored.IsSelective);
        }
    }
}
