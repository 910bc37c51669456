/*
 * Builds a per-day resource usage series for selected resources from the usage results of a
 * project's active cash-flow scenario. GetResourceFlow loads the project, its resource schedule
 * and its scenarios, and returns an error message with empty results when no resources are
 * requested or no scenario is active. GetResourceFlowResults then checks that the stored usage
 * belongs to that active scenario. CalculateResourceFlowResults spreads each resource's quantities
 * over a continuous run of days built by CreateEmptyResourceFlowResults. Finally
 * GetResourceFlowResults adds running totals to each series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    public class ResourceFlowAnalysisDomainService : DomainService, IResourceFlowAnalysisDomainService
    {
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public ResourceFlowAnalysisDomainService(IResourceScheduleRepository resourceScheduleRepository,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository, IProjectRepository projectRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// Returns the calendar of the active scenario alongside the series. Results are keyed by
        /// resource id, and each array is ordered by day number.
        /// </summary>
        public ResourceFlowResponse
            GetResourceFlow(RequestBase<GetResourceFlowRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var resourceIds = request.Request.ResourceIds;
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            var project = _projectRepository.GetForRead(projectId, false);

            var cashFlowScenario = _cashFlowScenariosRepository.GetForRead(projectId, false);
            var activeScenario = cashFlowScenario.GetActiveScenario();

            var resourceFlowResult = new ResourceFlowDto
            {
                ResultsByResourceId = new Dictionary<Guid, ResourceFlowResultDto[]>()
            };

            // The early return still carries an empty results dictionary, and its Calendar is not
            // set.
            if (resourceIds.IsNullOrEmpty() || activeScenario == null)
            {
                return new ResourceFlowResponse
                {
                    ResourceFlowResult = resourceFlowResult,
                    ErrorMessages = new List<ResponseMessage>
                    {
                        new ResponseMessage(Guid.NewGuid(),
                            "No Resources selected or no Active Scenario.")
                    }
                };
            }

            // Single throws if the scenario's calendar id matches no calendar, or more than one,
            // in the project's cash-flow settings.
            var calendar = project.CashFlowSettings.Calendars.Single(c => c.Id == activeScenario.ScenarioOptions.CalendarId);
            var resourcesById = resourceSchedule.ItemsById;
            // The hash set removes duplicate requested ids, so each resource gets one series.
            var resourceIdsHash = new HashSet<Guid>(resourceIds);

            resourceFlowResult.Calendar = new CalendarDto(calendar);
            resourceFlowResult.ResultsByResourceId = GetResourceFlowResults(
                projectId,
                activeScenario.Id,
                resourceIdsHash,
                resourcesById);

            return new ResourceFlowResponse
            {
                ResourceFlowResult = resourceFlowResult
            };
        }

        private Dictionary<Guid, ResourceFlowResultDto[]> GetResourceFlowResults(Guid projectId, Guid activeScenarioId, 
            HashSet<Guid> resourcesToInclude, IDictionary<Guid, IUpdatableResource> resourcesByName)
        {
            var cashFlowResourceUsageResults = _cashFlowResourceUsageRepository.GetForRead(projectId, false);

            // Usage results computed for another scenario are treated as stale and give no
            // results. The Any check also ensures the Min and Max calls in
            // CalculateResourceFlowResults never run on an empty collection.
            if (cashFlowResourceUsageResults.CashFlowScenarioId != activeScenarioId 
                || !cashFlowResourceUsageResults.ItemsById.Any())
            {
                return new Dictionary<Guid, ResourceFlowResultDto[]>();
            }

            var resourceFlowResults = CalculateResourceFlowResults(resourcesToInclude, resourcesByName, cashFlowResourceUsageResults.ItemsById.Values);

            // Running totals are added per resource over its day-ordered array. For example, daily
            // units of 2, 0 and 3 give cumulative values of 2, 2 and 5, assuming each result
            // starts at zero.
            foreach (var flow in resourceFlowResults)
            {
                var cumulativeResourceUnits = 0.0M;
                foreach (var resourceFlowResultDto in flow.Value)
                {
                    cumulativeResourceUnits += resourceFlowResultDto.ResourceUnits;
                    resourceFlowResultDto.CumulativeResourceUnits += cumulativeResourceUnits;
                }
            }

            return resourceFlowResults;
        }

        /// <summary>
        /// Requested ids that are missing from resourcesById are skipped and get no entry. Every
        /// included resource gets one result per day from the earliest to the latest period end
        /// date, even on days with no usage, so all series line up by day number.
        /// </summary>
        private Dictionary<Guid, ResourceFlowResultDto[]> CalculateResourceFlowResults(
            HashSet<Guid> resourcesToInclude,
            IDictionary<Guid, IUpdatableResource> resourcesById,
            ICollection<ICashFlowResourceUsageDailyResult> dailyResults)
        {
            var minPeriodDate = dailyResults.Min(d => d.PeriodEndDate);
            var maxPeriodDate = dailyResults.Max(d => d.PeriodEndDate);

            var resourceUsageByPeriod =
                EnumerableExtensions.ToDictionaryWithCapacity(dailyResults, d => d.PeriodEndDate, d => d.SummarisedResourceUsage);

            var dict = new Dictionary<Guid, ResourceFlowResultDto[]>();

            foreach (var resourceId in resourcesToInclude)
            {
                if (resourcesById.TryGetValue(resourceId, out var resource))
                {
                    var resultsList = CreateEmptyResourceFlowResults(minPeriodDate, maxPeriodDate);

                    foreach (var result in resultsList)
                    {
                        // The day's date must equal a period end date exactly for its usage to be
                        // found. Days with no usage record, or with no quantity for this resource,
                        // stay at zero.
                        if (resourceUsageByPeriod.TryGetValue(result.PeriodEndDate, out var usage) &&
                            usage.ResourceQuantities.TryGetValue(resourceId, out var qty))
                        {
                            // Resources that are not IBaseResource count one unit per day. For a
                            // base resource, a quantity of 16 with UnitsPerDay of 8 gives 2
                            // factored units, and a UnitsPerDay of zero makes the division throw.
                            var unitsPerDay = 1.0M;

                            if (resource is IBaseResource baseResource)
                            {
                                unitsPerDay = baseResource.UnitsPerDay;
                            }

                            result.ResourceUnits += qty;
                            result.FactoredUnits += qty / unitsPerDay;
                        }
                    }

                    dict.Add(resourceId, resultsList.OrderBy(r => r.DayNumber).ToArray());
                }
            }

            return dict;
        }

        private List<ResourceFlowResultDto> CreateEmptyResourceFlowResults(DateTime startDate, DateTime finishDate)
        {
            // The count is the whole-day difference plus one, so both ends are included. A finish
            // two days after the start gives offsets 0 to 2 and day numbers 1 to 3. Each date
            // keeps the time of day of startDate.
            return Enumerable.Range(0, 1 + finishDate.Subtract(startDate).Days)
                .Select(offset => startDate.AddDays(offset))
                .Select((val, index) => new
                {
                    Index = index,
                    Value = val
                })
                .Select(d => new ResourceFlowResultDto
                {
                    DayNumber = d.Index + 1,
                    PeriodEndDate = d.Value
                })
                .ToList();
        }
    }
}
