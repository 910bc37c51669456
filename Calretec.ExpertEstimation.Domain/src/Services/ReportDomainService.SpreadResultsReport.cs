/*
 * Builds the spread results report for the project in the request context by reading the direct
 * cost schedule, its calculation results, spread results, escalation results, estimated costs and
 * carbon profile, each looked up by the same project id. Rows come only from items with no
 * effective parent that are neither hidden nor excluded from the project. Each row is built by
 * CreateSpreadResultItem from lookups prepared here. Project-level spread breakdowns are then
 * merged from the rows flagged as contributing to the total, and carbon factors are attached last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public partial class ReportDomainService : DomainService, IReportDomainService
    {
        /// <summary>
        /// Returns a response whose ReportDto holds the rows, the project totals taken from the
        /// stored results, and the merged breakdowns.
        /// </summary>
        public GetSpreadResultsReportResponse GetSpreadResultsReport(
            RequestBase<GetSpreadResultsReportRequest> request)
        {
            // Every repository and helper below is keyed by this one project id, so all figures in
            // the report describe the same project.
            var projectId = request.CurrentContext.ProjectId;
            // The schedule decides which items become rows; its ItemsById also yields the parent
            // ids that are collected further down.
            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(
                projectId);

            // ProjectSpreadResult supplies the per-item spread DTOs as well as the report's
            // SellTotal and EffectiveMarkup.
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);

            // These messages and the tender number are passed to the report DTO's constructor
            // rather than set as properties.
            var projectMessages = GetProjectMessages(projectId);

            // Get Items used to calculated project cost.
            var validItems = directCostSchedule.ItemsById.Values
                .Where(i => i.EffectiveParentId == Guid.Empty && !i.IsHidden && !i.ExcludedFromProject)
                .ToDictionaryWithCapacity(k => k.Id, v => v);

            // Get DTOs from Spread Analysis, and use Id to Items Lookup handle excluded
            var spreadDtos = _directCostScheduleItemSpreadResultsDtoDomainService
                .ToDtos(projectId, spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById)
                .Where(i => validItems.ContainsKey(i.Id))
                .ToDictionaryWithCapacity(k => k.Id, v => v);

            // Get item results
            var itemResults = directCostScheduleCalculationResults.ItemsById
                .TryGetMany(validItems.Keys).ToDictionaryWithCapacity(k => k.Id, v => v);

            // Build Parents Set
            var directParentItems = directCostSchedule.ItemsById.Values
                .Where(i => i.EffectiveParentId != Guid.Empty)
                .Select(i => i.EffectiveParentId).ToHashSet();

            // The result is accessed with a null-conditional, so a project without escalation
            // results still produces a report.
            var escalationResults = _escalationItemResultsRepository.GetForRead(projectId);

            // An empty dictionary stands in for missing results, so CreateSpreadResultItem always
            // receives a lookup it can query.
            var escalationResultsByItemId =
                escalationResults?.ItemsById ?? new Dictionary<Guid, IEscalationScheduleItemResult>();

            // Now generate report
            var scenario = _cashFlowScenarioQueryDomainService.GetActiveScenario(new RequestBase<
                GetActiveCashFlowScenarioRequest>(new GetActiveCashFlowScenarioRequest { ProjectId = projectId }));

            // This is true only when escalation is enabled and also included in sell values. A
            // null anywhere in the chain, such as no active scenario, compares unequal to true and
            // gives false.
            var isIncludedInSell =
                scenario?.ActiveCashFlowScenario?.ScenarioOptions?.EscalationOptions?.IsEscalationEnabled == true
                && scenario?.ActiveCashFlowScenario?.ScenarioOptions?.EscalationOptions
                                   ?.IsEscalationIncludedInSellValues == true;

            // Only DirectEscalationTotal is read from the estimated costs.
            var estimatedCosts = this._estimatedCostsRepository.GetForRead(request.CurrentContext.ProjectId);

            // The row builder receives dictionaries that may lack entries for a given item,
            // because spread DTOs and item results are limited to valid ids. The parent set holds
            // the parent id of every item that has a parent, hidden ones included, so a row's id
            // in it means that item has children.
            var result = new SpreadResultsReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                Items = validItems.Values
                                  .Select(i => CreateSpreadResultItem(
                                              i, itemResults, spreadDtos, request.Request.FormattingSettings,
                                              directParentItems, escalationResultsByItemId))
                                  .ToList(),
                EstimatedTotal = directCostScheduleCalculationResults.TotalExcludingHidden,
                SellTotal = spreadResults.ProjectSpreadResult.SellTotal,
                EffectiveMarkup = spreadResults.ProjectSpreadResult.EffectiveMarkup,
                IsEscalationIncludedInSell = isIncludedInSell,
                DirectEscalationTotal = estimatedCosts.ProjectEstimatedCosts.DirectEscalationTotal,
            };

            // Only rows with ContributesToTotal feed the project-level lookups. For example, with
            // rows A and B contributing and C not, HiddenItemSpread merges A's and B's lookups and
            // ignores C's. The six spreads, the unit totals and the carbon factor totals below all
            // use this same filter.
            result.HiddenItemSpread = result.Items
                                            .Where(i => i.ContributesToTotal)
                                            .Select(i => i.HiddenItemSpread).MergeDecimalLookups();

            result.OverheadSpread = result.Items
                                          .Where(i => i.ContributesToTotal)
                                          .Select(i => i.OverheadSpread).MergeDecimalLookups();

            result.RiskAndOpportunitySpread = result.Items
                                                    .Where(i => i.ContributesToTotal)
                                                    .Select(i => i.RiskAndOpportunitySpread).MergeDecimalLookups();

            result.PreMarginAdjustmentSpread = result.Items
                                                     .Where(i => i.ContributesToTotal)
                                                     .Select(i => i.PreMarginAdjustmentSpread).MergeDecimalLookups();

            result.MarginSpread = result.Items
                                        .Where(i => i.ContributesToTotal)
                                        .Select(i => i.MarginSpread).MergeDecimalLookups();

            result.PostMarginAdjustmentSpread = result.Items
                                                      .Where(i => i.ContributesToTotal)
                                                      .Select(i => i.PostMarginAdjustmentSpread).MergeDecimalLookups();

            // Unit totals are merged per key across contributing rows, in the same way as the
            // spreads above.
            result.UnitTotals = result.Items
                                      .Where(i => i.ContributesToTotal)
                                      .Select(i => i.UnitTotals).MergeDecimalLookups();

            // Carbon factor totals follow the same rule and are merged from contributing rows
            // only.
            result.CarbonFactorTotals = result.Items
                                              .Where(i => i.ContributesToTotal)
                                              .Select(i => i.CarbonFactorTotals).MergeDecimalLookups();

            // The carbon profile is read last because it only provides the factor list and does
            // not affect any row.
            var carbonProfile = _carbonProfileRepository.GetForRead(request.CurrentContext.ProjectId);
            var carbonFactors = GetCarbonFactors(carbonProfile);

            // The factor list is set separately from CarbonFactorTotals, which was merged from the
            // rows.
            result.CarbonFactors = carbonFactors;

            // The finished DTO is returned wrapped as ReportDto.
            return new GetSpreadResultsReportResponse { ReportDto = result };
        }
    }
}
