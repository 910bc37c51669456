/*
 * Turns direct and overhead cost schedule items into DTOs, merging each item's stored fields with
 * its calculation results and, where given, its cost estimate. The public ToDtos batch methods
 * feed the protected ToDto overloads. Those look up the item's calculated result and the matching
 * cost estimate result, then call the private CreateDto, which copies the item and fills
 * calculated fields only when a result exists. CreateEntityDto and CreateResultDto split the same
 * data into a stored-fields DTO and a calculated-values DTO for callers that want them apart. The
 * class keeps no mutable state; it only reads through the four dependencies set in the
 * constructor.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.CostEstimateServices;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Range = Calretec.ExpertEstimation.Utils.Range<int>;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// Besides its constructor-injected dependencies it holds no fields, so one instance can map
    /// items for any project; the project is always passed in per call.
    /// </summary>
    public class CostScheduleDtoDomainService : DomainService, ICostScheduleDtoDomainService
    {
        /// <summary>
        /// Source of per-item direct schedule results, read through GetForRead(projectId,
        /// doNotCache) and looked up by item id in ItemsById.
        /// </summary>
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        /// <summary>
        /// Overhead counterpart of the direct schedule results repository, used only by the
        /// overhead ToDto path.
        /// </summary>
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        /// <summary>
        /// Supplies direct cost estimate results, either one by result id or all of a project's
        /// results keyed by id for the batch path.
        /// </summary>
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        /// <summary>
        /// Supplies overhead cost estimate results by result id for the overhead ToDto path.
        /// </summary>
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;

        public CostScheduleDtoDomainService(
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService)
        {
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _directCostEstimateCalculationResultsQueryDomainService = directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService = overheadCostEstimateCalculationResultsQueryDomainService;
        }

        /// <summary>
        /// Loads the project's item results and estimate results once and hands both dictionaries
        /// to the ToDto overload that takes preloaded lookups, so each item costs only dictionary
        /// reads. doNotCache reaches only the schedule results read; the estimate results query is
        /// always given false as its second argument.
        /// </summary>
        public DirectCostScheduleItemDto[] ToDtos(IEnumerable<IDirectCostScheduleItem> items, IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById, Guid projectId, bool doNotCache = false)
        {
            var directCostScheduleItemsResultsById = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, doNotCache).ItemsById;
            var costEstimateResults = _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, false);
            // An item whose CostEstimateId is not in costEstimatesById gets a null estimate, and
            // CreateDto then leaves CostEstimateSummary null for it.
            return items.Select((i) => ToDto(projectId, i, costEstimatesById.GetValueOrDefault(i.CostEstimateId), directCostScheduleItemsResultsById, costEstimateResults)).ToArray();
        }

        /// <summary>
        /// Unlike the direct batch, nothing is preloaded here: each item goes through the overhead
        /// ToDto, which reads the results repository and queries the estimate result again for that
        /// item.
        /// </summary>
        public OverheadCostScheduleItemDto[] ToDtos(IEnumerable<IOverheadCostScheduleItem> items, IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById, Guid projectId, bool doNotCache = false)
        {
            return items.Select(i => ToDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId), projectId, doNotCache)).ToArray();
        }

        /// <summary>
        /// Maps only root items (IsRoot); child items are dropped from the output. For each root
        /// item the spread groups are scanned in order, and the first group whose
        /// AssignedDirectCostScheduleIds contains the item id is used. With 3 root items and 2
        /// groups that is at most 6 Contains checks.
        /// </summary>
        public DirectCostScheduleItemWithSpreadGroupDto[] ToDtos(IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, IEnumerable<ISpreadGroup> spreadGroups, IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById, Guid projectId, bool doNotCache = false)
        {
            return directCostScheduleItems.Where(i => i.IsRoot).Select((i) =>
            {
                ISpreadGroup spreadGroup = spreadGroups.FirstOrDefault((sg) => sg.AssignedDirectCostScheduleIds.Contains(i.Id));;
                return ToDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId), spreadGroup, projectId, doNotCache);
            }).ToArray();
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time, so a direct item reaches the direct
        /// ToDto and an overhead item the overhead ToDto, based on the object's real type rather
        /// than the ICostScheduleItem parameter type.
        /// </summary>
        public CostScheduleItemDto ToDto(ICostScheduleItem costScheduleItem, ICostEstimate costEstimate, Guid projectId, bool doNotCache = false)
        {
            return ToDto((dynamic)costScheduleItem, costEstimate, projectId, doNotCache);
        }

        /// <summary>
        /// Reads the project's direct schedule results for this one item. It fetches the estimate
        /// result only when the item has a result, because the lookup key comes from that result.
        /// </summary>
        public DirectCostScheduleItemWithSpreadGroupDto ToDto(IDirectCostScheduleItem directCostScheduleItem, ICostEstimate costEstimate, ISpreadGroup spreadGroup, Guid projectId, bool doNotCache = false)
        {
            IDirectCostScheduleItemCalculationResult calculationResult = null;
            ICostEstimateCalculationResult costEstimateCalculationResult = null;

            var calculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, doNotCache);
            // On a miss TryGetValue sets calculationResult to null, and CreateDto then leaves
            // every calculated field null or false.
            if (calculationResults.ItemsById.TryGetValue(directCostScheduleItem.Id, out calculationResult))
            {
                costEstimateCalculationResult =
                    _directCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResult(
                        projectId, calculationResult.CostEstimateCalculationResultId);
            }

            // Beyond the shared fields from CreateDto, this DTO gets only the four direct-only
            // fields below plus the spread group id.
            var dto = this.CreateDto<IDirectCostScheduleItem, DirectCostScheduleItemWithSpreadGroupDto, IDirectCostScheduleItemCalculationResult>(directCostScheduleItem, calculationResult, costEstimate, costEstimateCalculationResult);
            dto.MatrixItemIdentifier = directCostScheduleItem.MatrixItemIdentifier;
            dto.ProvisionalSum = directCostScheduleItem.ProvisionalSum;
            dto.IsHidden = directCostScheduleItem.IsHidden;
            dto.ZeroSellText = directCostScheduleItem.ZeroSellText;
            // With no matching group, SpreadGroupId keeps the DTO's default value.
            if (spreadGroup != null)
            {
                dto.SpreadGroupId = spreadGroup.Id;
            }
            return dto;
        }

        /// <summary>
        /// Builds a stored-fields-only DTO, with no calculation results involved, and adds the
        /// direct-only fields on top of CreateEntityDto.
        /// </summary>
        public DirectCostScheduleItemEntityDto CreateDirectScheduleItemEntityDto(IDirectCostScheduleItem item, ICostEstimate costEstimate)
        {
            var dto = this.CreateEntityDto<IDirectCostScheduleItem, DirectCostScheduleItemEntityDto>(item, costEstimate);
            dto.MatrixItemIdentifier = item.MatrixItemIdentifier;
            dto.ProvisionalSum = item.ProvisionalSum;
            dto.IsHidden = item.IsHidden;
            dto.ItemWeighting = item.ItemWeighting;
            dto.TotalPercentageAllocated = item.TotalPercentageAllocated;
            // ToDictionary gives the DTO its own dictionary rather than the item's instance; a
            // null allocation set stays null through the ?. operator.
            dto.DirectCostScheduleAllocations = item.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            dto.ZeroSellText = item.ZeroSellText;
            return dto;
        }

        /// <summary>
        /// Builds a stored-fields DTO and adds a resolved resource name and the three calculated
        /// values that are needed. result may be null, which leaves those three fields at their
        /// defaults.
        /// </summary>
        public DataRelayDirectCostScheduleItemDto CreateDataRelayDirectCostScheduleItemDto(IDirectCostScheduleItem item, ICostEstimate costEstimate, IDirectCostScheduleItemCalculationResult result, Dictionary<Guid, string> resourceNamesById)
        {
            var dto = this.CreateEntityDto<IDirectCostScheduleItem, DataRelayDirectCostScheduleItemDto>(item, costEstimate);
            dto.MatrixItemIdentifier = item.MatrixItemIdentifier;
            dto.ProvisionalSum = item.ProvisionalSum;
            dto.IsHidden = item.IsHidden;
            dto.ItemWeighting = item.ItemWeighting;
            dto.TotalPercentageAllocated = item.TotalPercentageAllocated;
            dto.DirectCostScheduleAllocations = item.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            dto.ZeroSellText = item.ZeroSellText;

            // The name is set only when the item has a resource and resourceNamesById holds it;
            // otherwise ResourceName keeps its default. resourceNamesById must not be null when
            // the item has a ResourceId.
            if (item.ResourceId.HasValue)
            {
                if (resourceNamesById.TryGetValue(item.ResourceId.Value, out string resourceName))
                {
                    dto.ResourceName = resourceName;
                }
            }

            if (result != null)
            {
                dto.EstimatedRate = result.EstimatedRate;
                dto.EstimatedTotal = result.EstimatedTotal;
                dto.IsSummationFormula = result.IsSummation;
            }

            return dto;
        }

        /// <summary>
        /// Overhead counterpart of CreateDataRelayDirectCostScheduleItemDto. It has the same
        /// resource-name and result handling but none of the direct-only fields.
        /// </summary>
        public DataRelayOverheadCostScheduleItemDto CreateDataRelayOverheadCostScheduleItemDto(IOverheadCostScheduleItem item, ICostEstimate costEstimate, IOverheadCostScheduleItemCalculationResult result, Dictionary<Guid, string> resourceNamesById)
        {
            var dto = this.CreateEntityDto<IOverheadCostScheduleItem, DataRelayOverheadCostScheduleItemDto>(item, costEstimate);

            if (item.ResourceId.HasValue)
            {
                if (resourceNamesById.TryGetValue(item.ResourceId.Value, out string resourceName))
                {
                    dto.ResourceName = resourceName;
                }
            }

            if (result != null)
            {
                dto.EstimatedRate = result.EstimatedRate;
                dto.EstimatedTotal = result.EstimatedTotal;
                dto.IsSummationFormula = result.IsSummation;
            }

            return dto;
        }

        /// <summary>
        /// Maps the stored fields of a schedule item with no calculated values. costEstimate may be
        /// null (an estimate added in the same unit of work is not yet readable); the estimate id
        /// comes from the item.
        /// </summary>
        public TDto CreateEntityDto<TItem, TDto>(TItem item, ICostEstimate costEstimate)
            where TItem : ICostScheduleItem
            where TDto : CostScheduleItemEntityDto, new()
        {
            var dto = new TDto();
            dto.Id = item.Id;
            dto.CostEstimateId = item.CostEstimateId;
            dto.LineNumber = item.LineNumber;
            dto.ItemNumber = item.ItemNumber;
            dto.Description = item.Description;
            dto.Quantity = item.Quantity;
            dto.EstimatedQuantity = item.EstimatedQuantity;
            dto.Unit = item.Unit;
            dto.ResourceId = item.ResourceId;
            dto.ExcludedFromProject = item.ExcludedFromProject;
            dto.ItemState = item.ItemState;
            dto.ItemType = item.ItemType;
            dto.Mode = item.Mode;
            dto.ParentId = item.ParentId;
            dto.EffectiveParentId = item.EffectiveParentId;
            dto.Formula = item.Formula;
            dto.AreEstimateFieldsReadOnly = item.AreEstimateFieldsReadOnly;
            dto.IsQuantityReadOnly = item.IsQuantityReadOnly;
            dto.IsEstimatedQuantityReadOnly = item.IsEstimatedQuantityReadOnly;
            dto.IsDurationReadOnly = item.IsDurationReadOnly;
            dto.IsFormulaReadOnly = item.IsFormulaReadOnly;
            // Prorata eligibility is worked out from the estimate and the item's own quantity, not
            // read from the item; costEstimate may be null here.
            dto.IsEligibleForProrata = CostEstimateValidator.IsEligibleForProrataChange(costEstimate, item.Quantity);
            dto.ItemWeighting = item.ItemWeighting;
            dto.TotalPercentageAllocated = item.TotalPercentageAllocated;
            // Copied into a new dictionary, so later changes to the DTO's allocations do not reach
            // the item.
            dto.DirectCostScheduleAllocations = item.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            dto.UserColumnValues = item.UserColumnValues;
            dto.Highlight = item.Highlight;
            dto.Underline = item.Underline;
            dto.Italics = item.Italics;
            dto.Bold = item.Bold;
            dto.HasPreceedingPageBreak = item.HasPrecedingPageBreak;
            dto.IsQuoted = item.IsQuoted;
            dto.ApplyMarginToType = item.ApplyToItemType;
            dto.MarginType = item.MarginType;
            dto.MarginValue = item.MarginValue;
            // Duration
            dto.DurationType = item.DurationType;
            dto.Duration = item.Duration;
            // ToList copies the note ids into a new list; item.LinkedItemNoteIds must not be null,
            // or ToList throws.
            dto.LinkedItemNoteIds = item.LinkedItemNoteIds.ToList();
            return dto;
        }

        /// <summary>
        /// Builds the calculated-values DTO that pairs with CreateEntityDto. It returns null when
        /// there is no item result, so callers must handle a missing DTO. The estimate summary
        /// comes from CostEstimateTranslation and is built only when an estimate is supplied;
        /// escalationResult is optional.
        /// </summary>
        public TDto CreateResultDto<TResult, TDto>(
            TResult itemResult,
            IUpdatableCostEstimate itemCostEstimate,
            ICostEstimateCalculationResult costEstimateCalculationResult, 
            IDictionary<string, Guid> resourceIdLookup, 
            IEscalationScheduleItemResult escalationResult = null)
            where TResult : ICostScheduleItemCalculationResult
            where TDto : CostScheduleItemResultDto, new()
        {
            if (itemResult == null)
            {
                return null;
            }

            CostEstimateSummaryDto costEstimateSummaryDto = itemCostEstimate == null
                ? null
                : CostEstimateTranslation.ToSummaryDto(itemCostEstimate, costEstimateCalculationResult);

            var dto = new TDto();
            dto.Id = itemResult.Id;
            dto.EstimatedRate = itemResult.EstimatedRate;
            dto.EstimatedTotal = itemResult.EstimatedTotal;
            dto.AnticipatedRate = itemResult.AnticipatedRate;
            dto.AnticipatedTotal = itemResult.AnticipatedTotal;
            dto.ItemAnticipatedRate = itemResult.ItemAnticipatedRate;
            dto.ItemAnticipatedTotal = itemResult.ItemAnticipatedTotal;
            dto.AnticipatedPercentageDifference = itemResult.AnticipatedPercentageDifference;
            dto.ItemAnticipatedPercentageDifference = itemResult.ItemAnticipatedPercentageDifference;
            // With no escalation result both escalation dictionaries come back empty rather than
            // null.
            dto.EscalationTotalByResourceId = CalculateResourceEscalationValues(escalationResult?.ItemTotalResourceEscalationValues);
            dto.CostEstimateEscalationTotalByResourceId = CalculateResourceEscalationValues(escalationResult?.CostEstimateResourceEscalationValues);
            dto.EstimatedTotalExcludingResourcesWithSellRates = itemResult.EstimatedTotalExcludingResourcesWithSellRates;
            dto.CostEstimateTotalExcludingResourcesWithSellRates = itemResult.CostEstimateTotalExcludingResourcesWithSellRates;
            dto.CostEstimateEstimatedRate = itemResult.CostEstimateEstimatedRate;
            dto.CostEstimateEstimatedTotal = itemResult.CostEstimateEstimatedTotal;
            dto.IsSummationFormula = itemResult.IsSummation;
            // Unlike CreateDto, these collections are not null-checked, so a result passed here
            // must carry ResourceTypeTotals, ResourceTypeCostEstimateTotals and both resource
            // usages.
            dto.ResourceTypeTotals = itemResult.ResourceTypeTotals.ToDictionary(k => k.Key, v => v.Value);
            dto.ResourceTypeCostEstimateTotals = itemResult.ResourceTypeCostEstimateTotals.ToDictionary(k => k.Key, v => v.Value);
            dto.ResourceUsage = itemResult.CostEstimateResourceUsage.ToDto();
            dto.CombinedResourceUsage = itemResult.ResourceUsage.ToDto();
            dto.CarbonFactorUsage = itemResult.CarbonFactorUsage;
            dto.CombinedCarbonFactorUsage = itemResult.CombinedCarbonFactorUsage;
            dto.CostEstimateSummary = costEstimateSummaryDto;
            dto.FormulaError = itemResult.FormulaError;
            // A null ReferencedLines becomes an empty list here, whereas CreateDto leaves
            // FormulaItemNumberReferences null in that case.
            dto.FormulaItemNumberReferences = itemResult.ReferencedLines?.ToList() ?? new List<Range>();
            // Each referenced define is converted through ToReferencedDefineDto; with none, an
            // empty dictionary is returned rather than null.
            dto.ReferencedDefines = itemResult.ReferencedDefines?.ToDictionary(k => k.Key, v => ToReferencedDefineDto(v.Value)) ?? new Dictionary<string, ReferencedDefineDto>();
            dto.Quantity = itemResult.Quantity;
            dto.IsEffectivelyExcluded = itemResult.IsEffectivelyExcluded;
            return dto;
        }

        /// <summary>
        /// Collapses per-date escalation values into one total per resource id by summing over
        /// dates. For example, resource A with 10 on one date and 5 on another gives A: 15. Null or
        /// empty input returns a new empty dictionary, so callers never receive null.
        /// </summary>
        private Dictionary<Guid, decimal> CalculateResourceEscalationValues(EscalatedResourceValue resourceValues)
        {
            if (resourceValues == null || resourceValues.ResourceValuesPerDatePerId.IsNullOrEmpty())
            {
                return new Dictionary<Guid, decimal>();
            }

            return resourceValues.ResourceValuesPerDatePerId.ToDictionary(k => k.Key, v => v.Value.Values.Sum());
        }

        /// <summary>
        /// Copies the five define fields into a new DTO; define must not be null.
        /// </summary>
        protected ReferencedDefineDto ToReferencedDefineDto(ReferencedDefine define)
        {
            return new ReferencedDefineDto
            {
                Value = define.Value,
                Name = define.Name,
                Description = define.Description,
                Reference = define.Reference,
                Scope = define.Scope
            };
        }

        /// <summary>
        /// Single-item direct mapping that reads the project's results from the repository on every
        /// call. Per-item callers should prefer the batch ToDtos, which reads them once.
        /// </summary>
        protected DirectCostScheduleItemDto ToDto(IDirectCostScheduleItem directCostScheduleItem, ICostEstimate costEstimate, Guid projectId, bool doNotCache = false)
        {
            IDirectCostScheduleItemCalculationResult calculationResult = null;
            ICostEstimateCalculationResult costEstimateCalculationResult = null;
            var calculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId, doNotCache);
            if (calculationResults.ItemsById.TryGetValue(directCostScheduleItem.Id, out calculationResult))
            {
                costEstimateCalculationResult = _directCostEstimateCalculationResultsQueryDomainService
                    .GetCostEstimateCalculationResult(projectId, calculationResult.CostEstimateCalculationResultId);
            }

            // Adds the same direct-only fields as the preloaded overload below, so the two paths
            // yield the same DTO shape.
            var dto = this.CreateDto<IDirectCostScheduleItem, DirectCostScheduleItemDto, IDirectCostScheduleItemCalculationResult>(directCostScheduleItem, calculationResult, costEstimate, costEstimateCalculationResult);
            dto.MatrixItemIdentifier = directCostScheduleItem.MatrixItemIdentifier;
            dto.ProvisionalSum = directCostScheduleItem.ProvisionalSum;
            dto.IsHidden = directCostScheduleItem.IsHidden;
            dto.ItemWeighting = directCostScheduleItem.ItemWeighting;
            dto.TotalPercentageAllocated = directCostScheduleItem.TotalPercentageAllocated;
            dto.DirectCostScheduleAllocations = directCostScheduleItem.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            dto.ZeroSellText = directCostScheduleItem.ZeroSellText;
            return dto;
        }

        /// <summary>
        /// Used by the direct batch ToDtos with dictionaries already loaded; no repository or query
        /// call happens here.
        /// </summary>
        protected DirectCostScheduleItemDto ToDto(Guid projectId, IDirectCostScheduleItem directCostScheduleItem, ICostEstimate costEstimate, IDictionary<Guid, IDirectCostScheduleItemCalculationResult> resultsById, IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResults, bool doNotCache = false)
        {
            var calculationResult = resultsById.GetValueOrDefault(directCostScheduleItem.Id);
            // The estimate result is looked up only when the item has a result, since its key is
            // the result's CostEstimateCalculationResultId; a missing entry gives null.
            var costEstimateCalculationResult = calculationResult != null ? costEstimateCalculationResults.GetValueOrDefault(calculationResult.CostEstimateCalculationResultId) : null;

            var dto = this.CreateDto<IDirectCostScheduleItem, DirectCostScheduleItemDto, IDirectCostScheduleItemCalculationResult>(directCostScheduleItem, calculationResult, costEstimate, costEstimateCalculationResult);
            dto.MatrixItemIdentifier = directCostScheduleItem.MatrixItemIdentifier;
            dto.ProvisionalSum = directCostScheduleItem.ProvisionalSum;
            dto.IsHidden = directCostScheduleItem.IsHidden;
            dto.ItemWeighting = directCostScheduleItem.ItemWeighting;
            dto.TotalPercentageAllocated = directCostScheduleItem.TotalPercentageAllocated;
            dto.DirectCostScheduleAllocations = directCostScheduleItem.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            dto.ZeroSellText = directCostScheduleItem.ZeroSellText;
            return dto;
        }

        /// <summary>
        /// Overhead single-item mapping that goes through the overhead repository and the overhead
        /// estimate query service. Like the direct path, it skips the estimate lookup when the item
        /// has no result.
        /// </summary>
        protected OverheadCostScheduleItemDto ToDto(IOverheadCostScheduleItem overheadCostScheduleItem, ICostEstimate costEstimate, Guid projectId, bool doNotCache = false)
        {
            var calculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId, doNotCache);   
            var calculationResult = calculationResults.ItemsById.GetValueOrDefault(overheadCostScheduleItem.Id);
            var costEstimateCalculationResult = calculationResult != null ? _overheadCostEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResult(projectId, calculationResult.CostEstimateCalculationResultId) : null;

            var dto = this.CreateDto<IOverheadCostScheduleItem, OverheadCostScheduleItemDto, IOverheadCostScheduleItemCalculationResult>(overheadCostScheduleItem, calculationResult, costEstimate, costEstimateCalculationResult);
            dto.ItemWeighting = overheadCostScheduleItem.ItemWeighting;
            dto.TotalPercentageAllocated = overheadCostScheduleItem.TotalPercentageAllocated;
            dto.DirectCostScheduleAllocations = overheadCostScheduleItem.DirectCostScheduleAllocations?.ToDictionary(p => p.Key, p => p.Value);
            return dto;
        }

        /// <summary>
        /// Shared core of every ToDto path. It copies the item's stored fields, fills calculated
        /// fields from calculationResult when there is one, and builds an inline estimate summary
        /// when costEstimate is given. Each calculated field is null or false when
        /// calculationResult is null.
        /// </summary>
        private TDto CreateDto<TItem, TDto, TResult>(TItem item, TResult calculationResult, ICostEstimate costEstimate, ICostEstimateCalculationResult costEstimateCalculationResult)
            where TItem : ICostScheduleItem
            where TDto : CostScheduleItemDto, new()
            where TResult : class, ICostScheduleItemCalculationResult
        {
            // Indexes the estimate's line results by LineNumber so each summary line below can
            // find its calculated values. ToDictionary throws if two line results share a line
            // number.
            Dictionary<int, ICostEstimateLineCalculationResult> costEstimateResults = null;
            if (costEstimateCalculationResult != null)
            {
                costEstimateResults = costEstimateCalculationResult.LineResults.ToDictionary(i => i.LineNumber,
                    i => i);
            }

            var dto = new TDto();

            dto.Id = item.Id;
            dto.LineNumber = item.LineNumber;
            dto.ResourceId = item.ResourceId;
            dto.ItemNumber = item.ItemNumber;
            dto.Description = item.Description;
            dto.ExcludedFromProject = item.ExcludedFromProject;
            dto.Quantity = item.Quantity;
            dto.Unit = item.Unit;
            dto.ItemState = item.ItemState;
            dto.ItemType = item.ItemType;
            dto.Mode = item.Mode;
            dto.ParentId = item.ParentId;
            dto.EffectiveParentId = item.EffectiveParentId;
            dto.Formula = item.Formula;
            // The formula is expanded only when it is non-blank and there is a result to supply
            // define values; the defines are cast to IReferenceDefine for InjectReferenceValues.
            // In every other case ExpandedFormula is null.
            dto.ExpandedFormula = item.Formula.IsNotNullOrWhiteSpace() && calculationResult != null
                ? item.Formula.InjectReferenceValues(calculationResult.ReferencedDefines
                    .ToDictionary(k => k.Key, v => (IReferenceDefine)v.Value))
                : null;
            dto.FormulaError = calculationResult?.FormulaError;
            dto.FormulaItemNumberReferences = calculationResult?.ReferencedLines?.ToList();
            dto.AreEstimateFieldsReadOnly = item.AreEstimateFieldsReadOnly;
            dto.IsQuantityReadOnly = item.IsQuantityReadOnly;
            // A missing result reads as not excluded rather than null, and the same goes for
            // IsSummationFormula below.
            dto.IsEffectivelyExcluded = calculationResult?.IsEffectivelyExcluded ?? false;
            dto.IsEstimatedQuantityReadOnly = item.IsEstimatedQuantityReadOnly;
            dto.EstimatedQuantity = item.EstimatedQuantity;
            dto.IsFormulaReadOnly = item.IsFormulaReadOnly;
            dto.IsSummationFormula = calculationResult?.IsSummation ?? false;
            dto.IsEligibleForProrata = CostEstimateValidator.IsEligibleForProrataChange(costEstimate, item.Quantity);
            dto.EstimatedRate = calculationResult?.EstimatedRate;
            dto.EstimatedTotal = calculationResult?.EstimatedTotal;
            dto.AnticipatedRate = calculationResult?.AnticipatedRate;
            dto.AnticipatedTotal = calculationResult?.AnticipatedTotal;
            dto.EstimatedTotalExcludingResourcesWithSellRates =
                calculationResult?.EstimatedTotalExcludingResourcesWithSellRates;
            dto.CostEstimateEstimatedRate = calculationResult?.CostEstimateEstimatedRate;
            dto.CostEstimateEstimatedTotal = calculationResult?.CostEstimateEstimatedTotal;
            dto.CostEstimateTotalExcludingResourcesWithSellRates =
                calculationResult?.CostEstimateTotalExcludingResourcesWithSellRates;
            // Both totals are copied into new dictionaries, so the DTO does not share the result's
            // instances.
            dto.ResourceTypeTotals = calculationResult == null
                ? null
                : new Dictionary<ResourceType, decimal?>(calculationResult.ResourceTypeTotals);
            dto.ResourceTypeCostEstimateTotals = calculationResult == null ? null : new Dictionary<ResourceType, decimal?>(calculationResult.ResourceTypeCostEstimateTotals);
            dto.CostEstimateSummary = costEstimate == null
                ? null
                : new CostEstimateSummaryDto
                {
                    CostEstimateCalculationMode = costEstimate.Mode,
                    CostEstimateRepresents = costEstimate.EstimateRepresents,
                    CostEstimateLineSummaries = costEstimate.Lines.Select(l =>
                    {
                        var costEstimateHasCalculationResultForLine = costEstimateResults != null &&
                                                                      costEstimateResults.ContainsKey(l.LineNumber);

                        return new CostEstimateLineSummaryDto
                        {
                            Id = l.Id,
                            ResourceId = l.ResourceId,
                            Quantity = costEstimateHasCalculationResultForLine
                                ? costEstimateResults[l.LineNumber].CalculatedQuantity
                                : l.EnteredQuantity,
                            ResourceQuantity = costEstimateHasCalculationResultForLine
                                ? costEstimateResults[l.LineNumber].ResourceQuantity
                                : default(decimal?),
                            Number = l.EnteredNumber,
                            Production = l.EnteredProduction,
                            Formula = l.Formula,
                            Description = l.Description,
                            LineNumber = l.LineNumber,
                            MatrixItemIdentifier = l.MatrixItemIdentifier,
                            ReferencedLineResourceUsage = costEstimateHasCalculationResultForLine
                                ? costEstimateResults[l.LineNumber].ReferencedLineResourceUsage
                                    .ToDictionaryWithCapacity(k => k.Key, v => v.Value.ToDto())
                                : null,
                            IsExcluded = l.IsExcluded
                        };
                    }).ToList()
                };
            // ResourceUsage takes the estimate-level usage and CombinedResourceUsage the
            // item-level usage, matching the pairing in CreateResultDto.
            dto.ResourceUsage = calculationResult == null
                ? null
                : new ResourceUsageDto
                {
                    ResourceQuantities = calculationResult.CostEstimateResourceUsage.ResourceQuantities,
                    UnitQuantities = calculationResult.CostEstimateResourceUsage.UnitQuantities
                };
            dto.CombinedResourceUsage = calculationResult == null
                ? null
                : new ResourceUsageDto
                {
                    ResourceQuantities = calculationResult.ResourceUsage.ResourceQuantities,
                    UnitQuantities = calculationResult.ResourceUsage.UnitQuantities
                };
            dto.UserColumnValues = item.UserColumnValues;
            dto.Highlight = item.Highlight;
            dto.Underline = item.Underline;
            dto.Italics = item.Italics;
            dto.Bold = item.Bold;
            dto.HasPreceedingPageBreak = item.HasPrecedingPageBreak;
            dto.IsQuoted = item.IsQuoted;
            dto.ApplyMarginToType = item.ApplyToItemType;
            dto.MarginType = item.MarginType;
            dto.MarginValue = item.MarginValue;
            // Duration
            dto.DurationType = item.DurationType;
            dto.Duration = item.Duration;
            dto.IsDurationReadOnly = item.IsDurationReadOnly;
            // References
            dto.ReferenceDefines = new Dictionary<string, ReferencedDefineDto>();
            if (calculationResult != null)
            {
                dto.ReferenceDefines.AddRange(calculationResult.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i => this.ToReferencedDefineDto(i.Value)));
            }

            // The note ids are copied into a new list, as in CreateEntityDto;
            // item.LinkedItemNoteIds must not be null.
            dto.LinkedItemNoteIds = item.LinkedItemNoteIds.ToList();

            return dto;
        }
    }
}
