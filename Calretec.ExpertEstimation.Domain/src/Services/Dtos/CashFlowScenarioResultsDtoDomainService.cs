/*
 * Builds the cash flow results DTO for a project's active cash flow scenario by reading several
 * repositories and merging their per-day data. The public ToDto loads the stored daily results,
 * the scenarios, the resource usages, the resource schedule results and, only when escalation is
 * enabled, the escalation item results. The private overload maps each daily result to a DTO row.
 * Incurred base totals and incurred escalation totals are matched to each row by PeriodEndDate. A
 * date with no match gets zero for every non-group resource type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos {
    public class CashFlowScenarioResultsDtoDomainService : DomainService, ICashFlowScenarioResultsDtoDomainService {
        /// <summary>
        /// Repositories the public ToDto reads by project id; the instance holds no other state.
        /// </summary>
        private readonly ICashFlowResourceUsageRepository          _cashFlowResourceUsageRepository;
        private readonly ICashFlowResultsRepository                _cashFlowScenarioResultsRepository;
        private readonly ICashFlowScenariosRepository              _cashFlowScenariosRepository;
        private readonly IEscalationItemResultsRepository          _escalationItemResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public CashFlowScenarioResultsDtoDomainService(ICashFlowResultsRepository cashFlowScenarioResultsRepository,
                                                       ICashFlowScenariosRepository cashFlowScenariosRepository,
                                                       ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
                                                       IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
                                                       IEscalationItemResultsRepository escalationItemResultsRepository) {
            _cashFlowScenarioResultsRepository         = cashFlowScenarioResultsRepository;
            _cashFlowScenariosRepository               = cashFlowScenariosRepository;
            _cashFlowResourceUsageRepository           = cashFlowResourceUsageRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _escalationItemResultsRepository           = escalationItemResultsRepository;
        }

        /// <summary>
        /// Returns null when the project has no active scenario, unlike the private overload, which
        /// returns an empty DTO for a null scenario.
        /// </summary>
        public CalculatedCashFlowScenarioResultDto ToDto(Guid projectId) {
            var scenarioResults        = _cashFlowScenarioResultsRepository.GetForRead(projectId);
            var scenarios              = _cashFlowScenariosRepository.GetForRead(projectId);

            // Only the first scenario flagged active is reported; any later active scenarios are
            // ignored.
            var scenario = scenarios.Scenarios.FirstOrDefault(s => s.IsActive);
            if (scenario is null) return null;

            var scenarioResourceUsages = _cashFlowResourceUsageRepository.GetForRead(projectId);
            // Resources are keyed by Id so usage and escalation values, which carry only a
            // resource id, can be resolved to a resource type.
            var resourceById           = _resourceScheduleCalculationResultsRepository
                                        .GetForRead(projectId).ItemsById.Values
                                        .ToDictionaryWithCapacity(r => r.Id, r => (IResourceCalculationResultSummary)r);

            // With escalation disabled, the repository is not read and an empty new instance is
            // passed on instead.
            var escalationResults = scenario.ScenarioOptions.EscalationOptions.IsEscalationEnabled
                                       ? _escalationItemResultsRepository.GetForRead(projectId)
                                       : new EscalationItemResults();

            return ToDto(scenario,
                         scenarioResults.ItemsById.Values,
                         scenarioResourceUsages,
                         resourceById,
                         escalationResults);
        }

        /// <summary>
        /// Fills the scenario identity first, then the daily rows; each early return leaves the
        /// later properties unset.
        /// </summary>
        private CalculatedCashFlowScenarioResultDto ToDto(ICashFlowScenario scenario,
                                                          IEnumerable<ICashFlowScenarioDailyResult> dailyResults,
                                                          ICashFlowResourceUsageResults scenarioResourceUsageResults,
                                                          IDictionary<Guid, IResourceCalculationResultSummary> resourceById,
                                                          EscalationItemResults escalationResults) {
            var result = new CalculatedCashFlowScenarioResultDto();
            // A null scenario yields a DTO with no id, name or daily results.
            if (scenario is null) return result;

            result.CashFlowScenarioId   = scenario.Id;
            result.CashFlowScenarioName = scenario.Name;

            // Keyed by PeriodEndDate so each daily result finds its incurred usage by date rather
            // than by period number.
            var resourceUsageResultsByDate = scenarioResourceUsageResults
                                            .ItemsById.Values
                                            .ToDictionaryWithCapacity(i => i.PeriodEndDate,
                                                                      i => i.SummarisedResourceUsage);

            // Null daily results still return the scenario id and name, but DailyResults stays
            // unset.
            if (dailyResults is null) return result;
            var escalationResTypeTotalsPerDay = CalculateEscalationResourceTypeValuePerDay(escalationResults, resourceById);

            // The casts to Dictionary need the underlying totals to be Dictionary instances, or an
            // InvalidCastException is thrown. The claim and advanced/deferred income fields are
            // sums over per-item values. For example, claim income of 100 and 50 on two schedule
            // items gives ClaimIncome 150.
            result.DailyResults = dailyResults.Select(r => new CalculatedCashFlowDailyResultDto {
                ResultDayNumber                       = r.PeriodNumber,
                PeriodEndDate                         = r.PeriodEndDate,
                ResourceTypeTotals                    = (Dictionary<ResourceType, decimal>)r.ResourceTypeTotals,
                AccruedResourceTypeTotals             = (Dictionary<ResourceType, decimal>)r.AccruedResourceTypeTotals,
                IncurredResourceTypeTotals            = resourceUsageResultsByDate.ContainsKey(r.PeriodEndDate) 
                                                            ? (Dictionary<ResourceType, decimal>)resourceUsageResultsByDate[r.PeriodEndDate].GetBaseResourceTypeTotals(resourceById)
                                                            : CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(k => k, v => decimal.Zero),
                EscalationResourceTypeTotals          = (Dictionary<ResourceType, decimal>)r.EscalationResourceTypeTotals,
                EscalationAccruedResourceTypeTotals   = (Dictionary<ResourceType, decimal>)r.EscalationAccruedResourceTypeTotals,
                EscalationIncurredResourceTypeTotals  = escalationResTypeTotalsPerDay.ContainsKey(r.PeriodEndDate) ? escalationResTypeTotalsPerDay[r.PeriodEndDate] : CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(k => k, v => decimal.Zero),
                TotalIncome                           = r.TotalIncome,
                AccruedIncome                         = r.AccruedIncome,
                ClaimIncome                           = r.ClaimIncomePerScheduleItem.Sum(i => i.Value),
                AdvancedDeferredCost                  = r.AdvancedDeferredCosts,
                AdvancedDeferredIncome                = r.IncomePerAdvancedDeferredIncome.Sum(i => i.Value),
                ClaimAdvancedDeferredIncome           = r.ClaimIncomePerAdvancedDeferredIncome.Sum(i => i.Value),
                AccruedAdvancedDeferredIncome         = r.AccruedIncomePerAdvancedDeferredIncome.Sum(i => i.Value)
            }).ToList();

            return result;
        }

        /// <summary>
        /// Groups escalation values by date and by resource type. For example, two resources of the
        /// same type with escalation of 10 and 5 on the same date give 15 for that type on that
        /// date.
        /// </summary>
        private IDictionary<DateTime, Dictionary<ResourceType, decimal>> CalculateEscalationResourceTypeValuePerDay(EscalationItemResults escalationResults, IDictionary<Guid, IResourceCalculationResultSummary> resourceById) {
            var escalationResTypeTotalsPerDay = new Dictionary<DateTime, Dictionary<ResourceType, decimal>>();
            // A null input returns an empty map, so every daily row falls back to zero escalation
            // totals.
            if (escalationResults is null) return escalationResTypeTotalsPerDay;

            foreach (var escalationResultE in escalationResults.ItemsById.Values) {
                // Per escalation item, values are grouped first by resource id and then by date.
                foreach (var escalationResValPerDateForResId in escalationResultE.ItemTotalResourceEscalationValues.ResourceValuesPerDatePerId) {
                    foreach (var escalationResValPerDate in escalationResValPerDateForResId.Value) {
                        // A date is given zeros for all non-group resource types on first sight,
                        // so the += below always finds a starting value.
                        if (!escalationResTypeTotalsPerDay.ContainsKey(escalationResValPerDate.Key)) {
                            escalationResTypeTotalsPerDay.Add(escalationResValPerDate.Key, CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(k => k, v => decimal.Zero));
                        }
                        // Every resource id in the escalation results must exist in resourceById;
                        // otherwise the indexer throws KeyNotFoundException.
                        var resource = resourceById[escalationResValPerDateForResId.Key];
                        // The resource's type must be one of the non-group resource types seeded
                        // above, since reading a missing key from the inner Dictionary throws.
                        escalationResTypeTotalsPerDay[escalationResValPerDate.Key][resource.ResourceType] += escalationResValPerDate.Value;
                    }
                }
            }
            // Dates with no escalation values are absent, and ToDto gives them zero totals.
            return escalationResTypeTotalsPerDay;
        }
    }
}
