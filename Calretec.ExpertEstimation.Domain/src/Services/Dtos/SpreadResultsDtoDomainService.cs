/*
 * Loads one project's estimated costs, direct-cost calculation results, spread results, spread
 * groups and project messages, and reshapes them into two read-only result DTOs. ToDto and
 * GetSpreadResultsDto each read the repositories with the same project id. Each then takes the
 * first message of each of three unfinished-item message types to get counts, and copies the
 * project-level spread figures into a summary. GetSpreadResultsDto also gets per-item rows from
 * the item DTO service and pairs each row with its stored spread result. It adds overhead and
 * hidden allocation maps built by CreateDictionary, and the id of the spread group the item is
 * assigned to. No state is kept between calls apart from the injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Spread;
using Calretec.ExpertEstimation.Dtos.Spread.NestedCollectionDtos;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;
using Calretec.ExpertEstimation.ProjectMessageTypes.GroupResources;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Reads the stored estimate, direct-cost calculation, spread and spread-group data for one
    /// project and reshapes it into DTOs. It writes nothing back to the repositories.
    /// </summary>
    public class SpreadResultsDtoDomainService : DomainService, ISpreadResultsDtoDomainService
    {
        /// <summary>
        /// The six dependencies are readonly and set only in the constructor. Both public methods
        /// read from them with the project id they are given, and neither writes back through them.
        /// </summary>
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IDirectCostScheduleItemSpreadResultsDtoDomainService _directCostScheduleItemSpreadResultsDtoDomainService;
        private readonly ISpreadGroupsRepository _spreadGroupRepository;

        /// <summary>
        /// Stores each dependency as passed and loads nothing. Every repository read happens per
        /// call in ToDto or GetSpreadResultsDto, so each call sees the data as the repositories
        /// return it at that moment.
        /// </summary>
        public SpreadResultsDtoDomainService(
            IEstimatedCostsRepository estimatedCostsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            ISpreadGroupsRepository spreadGroupRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleItemSpreadResultsDtoDomainService directCostScheduleItemSpreadResultsDtoDomainService)
        {
            _estimatedCostsRepository = estimatedCostsRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _directCostScheduleItemSpreadResultsDtoDomainService = directCostScheduleItemSpreadResultsDtoDomainService;
            _spreadGroupRepository = spreadGroupRepository;
        }

        /// <summary>
        /// Builds the flat project summary together with the per-item dtos. It holds the same
        /// summary figures as GetSpreadResultsDto, apart from the total including escalation. The
        /// two methods must be changed together, or the screens that use them will disagree.
        /// </summary>
        public SpreadCalculationResultDto ToDto(Guid projectId)
        {
            // Both results are dereferenced in the object initializer below, through
            // ProjectEstimatedCosts and HiddenTotal. Each repository must therefore return a
            // record for this project.
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // The repository result is dereferenced straight away, so the spread results for the
            // project must exist before this is called.
            var projectSpreadResult = _spreadResultsRepository.GetForRead(projectId).ProjectSpreadResult;
            // Only three unfinished-count message types are looked for in this list, and any other
            // messages it holds are ignored here.
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessages(projectId);

            // GetType() == typeof(...) is an exact type match, so an instance of a derived type is
            // not picked up, and the matching cast in the initializer cannot fail. When no such
            // message exists the lookup gives null, and the ?. with ?? 0 turns that into a count
            // of 0. If several messages of one type exist, only the first one's UnfinishedCount is
            // used.
            ProjectMessage unfinishedDirectCostScheduleItemProjectMessage = projectMessages.FirstOrDefault(
                                                                                    pm => pm.GetType() == typeof(UnfinishedDirectCostItemProjectMessage));
            // The three lookups each scan the whole message list once. This matches the lookups in
            // GetSpreadResultsDto, so both methods report the same counts for the same messages.
            ProjectMessage unfinishedOverheadCostScheduleItemProjectMessage = projectMessages.FirstOrDefault(
                                                                                        pm => pm.GetType() == typeof(UnfinishedOverheadCostItemProjectMessage));
            ProjectMessage unfinishedGroupResourceProjectMessage = projectMessages.FirstOrDefault(
                                                                            pm => pm.GetType() == typeof(UnfinishedGroupResourceProjectMessage));

            // DirectCostScheduleItems is built from the same map with the same false flag as in
            // GetSpreadResultsDto, so the item rows come out alike in both shapes.
            // EstimatedTotalExcludingHidden subtracts the calculation results' HiddenTotal from
            // the direct total. For example, a direct total of 1000 and a hidden total of 150 give
            // 850.
            return new SpreadCalculationResultDto
            {
                DirectCostScheduleItems = _directCostScheduleItemSpreadResultsDtoDomainService.ToDtos(
                                                projectId, 
                                                projectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                                                false
                                            ).ToList(),
                EstimatedTotal = estimatedCosts.ProjectEstimatedCosts.DirectTotal,
                EstimatedTotalExcludingHidden = estimatedCosts.ProjectEstimatedCosts.DirectTotal - directCostScheduleCalculationResults.HiddenTotal,
                SellTotal = projectSpreadResult.SellTotal,
                SellTotalIncludingTax = projectSpreadResult.SellTotalIncludingTax,
                TaxAmount = projectSpreadResult.TaxAmount,
                HiddenItemSpread = projectSpreadResult.HiddenItemSpread,
                OverheadSpread = projectSpreadResult.OverheadSpread,
                RiskAndOpportunitySpread = projectSpreadResult.RiskAndOpportunitySpread,
                PreMarginAdjustmentSpread = projectSpreadResult.PremarginAdjustmentSpread,
                MarginSpread = projectSpreadResult.MarginSpread,
                PostMarginAdjustmentSpread = projectSpreadResult.PostMarginAdjustmentSpread,
                EffectiveMarkup = projectSpreadResult.EffectiveMarkup,
                HasSpreadCalculationBeenPerformed = projectSpreadResult.HasSpreadCalculationBeenPerformed,
                UnfinishedDirectCostScheduleItemCount =
                    ((UnfinishedDirectCostItemProjectMessage)unfinishedDirectCostScheduleItemProjectMessage)?.UnfinishedCount ?? 0,
                UnfinishedOverheadCostScheduleItemCount = ((UnfinishedOverheadCostItemProjectMessage)
                                                           unfinishedOverheadCostScheduleItemProjectMessage)?.UnfinishedCount ?? 0,
                UnfinishedGroupResourceCount =
                    ((UnfinishedGroupResourceProjectMessage)unfinishedGroupResourceProjectMessage)?.UnfinishedCount ?? 0,
                DateLastCalculated = projectSpreadResult.DateLastCalculated
            };
        }

        /// <summary>
        /// Builds the grouped form of the results: a summary block plus one row per item, with
        /// allocation maps and spread group membership. The summary fields repeat those in ToDto
        /// and must stay in step with them.
        /// </summary>
        public SpreadingResultsDto GetSpreadResultsDto(Guid projectId)
        {
            // Read once, and this one returned object supplies both the per-item map passed to the
            // item DTO service and the project-level figures used for the summary. The rows and
            // the summary therefore come from the same data.
            var spreadResults = _spreadResultsRepository.GetForRead(projectId);
            // The item dtos are built from the same spread-result map that is indexed below by
            // item id. This keeps the rows lined up with the allocation lookups.
            var itemDtos = _directCostScheduleItemSpreadResultsDtoDomainService.ToDtos(
                projectId,
                spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById,
                false);

            // The repository result is dereferenced at once, so a spread group record must exist
            // for the project even if it holds no groups. Each row's SpreadGroup is the id of the
            // first group whose AssignedDirectCostScheduleIds contain the item id, or null when no
            // group holds it. Only the first match counts if an item id appears in more than one
            // group.
            var spreadGroupRepoItems = _spreadGroupRepository.GetForRead(projectId).Items;

            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);
            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var projectSpreadResult = spreadResults.ProjectSpreadResult;
            // Same three exact-type lookups as in ToDto, and a missing message again gives a count
            // of 0.
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessages(projectId);

            ProjectMessage unfinishedDirectCostScheduleItemProjectMessage = projectMessages.FirstOrDefault(
                pm => pm.GetType() == typeof(UnfinishedDirectCostItemProjectMessage));
            ProjectMessage unfinishedOverheadCostScheduleItemProjectMessage = projectMessages.FirstOrDefault(
                pm => pm.GetType() == typeof(UnfinishedOverheadCostItemProjectMessage));
            ProjectMessage unfinishedGroupResourceProjectMessage = projectMessages.FirstOrDefault(
                pm => pm.GetType() == typeof(UnfinishedGroupResourceProjectMessage));

            // Each row is built in two steps. First every item dto is paired with its stored
            // spread result, taken from the map by id when the key is present and null otherwise.
            // Then the pair is mapped to a DirectCostScheduleItemSpreadResultDto. A null spread
            // result, or a null OverheadSpread or HiddenItemSpread on it, reaches CreateDictionary
            // as null and gives an empty allocation map. The five spread component maps are copied
            // with ToDictionary and stay null when the item's map is null. The four quantity maps
            // fall back to empty dictionaries, NominationType falls back to None and
            // IsHiddenScheduleItem to false.
            var spreadResult = new SpreadingResultsDto
            {
                SummaryResults = new DirectCostScheduleSummaryDto
                {
                    EstimatedTotal = estimatedCosts.ProjectEstimatedCosts.DirectTotal,
                    EstimatedTotalInclEscalation = estimatedCosts.ProjectEstimatedCosts.TotalIncludingEscalation,
                    EstimatedTotalExcludingHidden = estimatedCosts.ProjectEstimatedCosts.DirectTotal - directCostScheduleCalculationResults.HiddenTotal,
                    SellTotal = projectSpreadResult.SellTotal,
                    SellTotalIncludingTax = projectSpreadResult.SellTotalIncludingTax,
                    TaxAmount = projectSpreadResult.TaxAmount,
                    HiddenItemSpread = projectSpreadResult.HiddenItemSpread,
                    OverheadSpread = projectSpreadResult.OverheadSpread,
                    RiskAndOpportunitySpread = projectSpreadResult.RiskAndOpportunitySpread,
                    PreMarginAdjustmentSpread = projectSpreadResult.PremarginAdjustmentSpread,
                    MarginSpread = projectSpreadResult.MarginSpread,
                    PostMarginAdjustmentSpread = projectSpreadResult.PostMarginAdjustmentSpread,
                    EffectiveMarkup = projectSpreadResult.EffectiveMarkup,
                    HasSpreadCalculationBeenPerformed = projectSpreadResult.HasSpreadCalculationBeenPerformed,
                    UnfinishedDirectCostScheduleItemCount =
                        ((UnfinishedDirectCostItemProjectMessage)unfinishedDirectCostScheduleItemProjectMessage)
                        ?.UnfinishedCount ?? 0,
                    UnfinishedOverheadCostScheduleItemCount =
                        ((UnfinishedOverheadCostItemProjectMessage)unfinishedOverheadCostScheduleItemProjectMessage)
                        ?.UnfinishedCount ?? 0,
                    UnfinishedGroupResourceCount =
                        ((UnfinishedGroupResourceProjectMessage)unfinishedGroupResourceProjectMessage)?.UnfinishedCount ??
                        0,
                    DateLastCalculated = projectSpreadResult.DateLastCalculated
                },
                ItemSpreadResults = itemDtos.Select(item =>
                        new
                        {
                            item,
                            spreadResult = spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById
                                .ContainsKey(item.Id)
                                ? spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[item.Id]
                                : null
                        })
                    .Select(a =>
                        new DirectCostScheduleItemSpreadResultDto
                        {
                            Id = a.item.Id,
                            SpreadAllocationValueByOverheadItemId = CreateDictionary(a.spreadResult?.OverheadSpread?.SpecificAllocationValueBySourceId),
                            SpreadAllocationValueByHiddenItemId = CreateDictionary(a.spreadResult?.HiddenItemSpread?.SpecificAllocationValueBySourceId),
                            NominationType = a.item?.NominationType ?? NominationType.None,
                            NominationValue = a.item?.NominationValue,
                            SpreadGroup = spreadGroupRepoItems.FirstOrDefault(i => i.AssignedDirectCostScheduleIds.Contains(a.item.Id))?.Id,
                            LockedSellRate = a.item?.LockedSellRate,
                            ReceivesHidden = a.item?.ReceivesHidden,
                            ReceivesMargin = a.item?.ReceivesMargin,
                            ReceivesOverhead = a.item?.ReceivesOverhead,
                            ReceivesPostAdjustment = a.item?.ReceivesPostAdjustment,
                            ReceivesPreAdjustment = a.item?.ReceivesPreAdjustment,
                            ReceivesRiskAndOpportunities = a.item?.ReceivesRiskAndOpportunities,
                            ZeroSellText = a.item?.ZeroSellText,
                            SellRate = a.item?.SellRate,
                            SellTotal = a.item?.SellTotal,
                            SellRateIncludingTax = a.item?.SellRateIncludingTax,
                            SellTotalIncludingTax = a.item?.SellTotalIncludingTax,
                            TaxAmount = a.item?.TaxAmount,
                            HiddenItemSpread = a.item?.HiddenItemSpread,
                            OverheadSpread = a.item?.OverheadSpread?.ToDictionary(p => p.Key, p => p.Value),
                            RiskAndOpportunitySpread = a.item?.RiskAndOpportunitySpread?.ToDictionary(p => p.Key, p => p.Value),
                            PreMarginAdjustmentSpread = a.item?.PreMarginAdjustmentSpread?.ToDictionary(p => p.Key, p => p.Value),
                            MarginSpread = a.item?.MarginSpread?.ToDictionary(p => p.Key, p => p.Value),
                            PostMarginAdjustmentSpread = a.item?.PostMarginAdjustmentSpread?.ToDictionary(p => p.Key, p => p.Value),
                            ItemUnitQuantities = a.item?.ItemUnitQuantities?.ToDictionary(p => p.Key, p => p.Value) ?? new Dictionary<string, decimal>(),
                            ItemCarbonFactorQuantities = a.item?.ItemCarbonFactorQuantities?.ToDictionary(p => p.Key, p => p.Value) ?? new Dictionary<Guid, decimal>(),
                            ItemUnitQuantitiesFromSpread = a.item?.ItemUnitQuantitiesFromSpread?.ToDictionary(p => p.Key, p => p.Value) ?? new Dictionary<string, decimal>(),
                            ItemCarbonFactorQuantitiesFromSpread = a.item?.ItemCarbonFactorQuantitiesFromSpread?.ToDictionary(p => p.Key, p => p.Value) ?? new Dictionary<Guid, decimal>(),
                            EffectiveMarkup = a.item?.EffectiveMarkup,
                            IsHiddenScheduleItem = a.item?.IsHiddenScheduleItem ?? false,
                            CvPercentage = a.item?.CvPercentage
                        })
                    .ToList()
            };
            
            // ItemSpreadResults was materialised by ToList, so the item DTO service's output is
            // enumerated once here, not again each time the caller reads the rows.
            return spreadResult;
        }

        /// <summary>
        /// Turns the per-source, per-resource-type allocation values of one spread component into
        /// DTOs keyed by source item id. The id is an overhead item id or a hidden item id,
        /// depending on which spread it came from.
        /// </summary>
        private Dictionary<Guid, SpreadAllocationValueDto> CreateDictionary(
            IDictionary<Guid, IDictionary<ResourceType, decimal?>> specificAllocationValueBySourceId)
        {
            // A missing allocation map gives an empty dictionary and never null, so callers can
            // enumerate SpreadAllocationValueByOverheadItemId and
            // SpreadAllocationValueByHiddenItemId without a null check. An item with no overhead
            // or hidden spread therefore shows as "no allocations".
            if (specificAllocationValueBySourceId == null)
            {
                // A new empty dictionary is created on every call rather than shared between rows,
                // so filling one row's map later cannot change another row's.
                return new Dictionary<Guid, SpreadAllocationValueDto>();
            }
            // Each inner dictionary is copied into a new Dictionary, so later changes to the DTO's
            // per-resource values do not reach the spread result held by the repository, and the
            // reverse also holds.
            return specificAllocationValueBySourceId.ToDictionaryWithCapacity(
                k => k.Key,
                v => new SpreadAllocationValueDto
                {
                    SpreadAllocationValueByResourceType = new Dictionary<ResourceType, decimal?>(v.Value)
                }
            );
        }
    }
}
