/*
 * Declares conversions of direct and overhead cost schedule items into several DTO shapes: list
 * DTOs, DTOs combined with spread groups, entity DTOs, data relay DTOs and calculation result
 * DTOs. Most methods pair each item with its cost estimate, either looked up in a dictionary keyed
 * by Guid or passed in directly. The list and single-item DTO methods take an optional doNotCache
 * flag that defaults to false, so callers that omit it get the default behaviour.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICostScheduleDtoDomainService
{
    /// <summary>
    /// The three ToDtos overloads are chosen by argument types: direct items, overhead items, or
    /// direct items together with a sequence of spread groups.
    /// </summary>
    DirectCostScheduleItemDto[] ToDtos(IEnumerable<IDirectCostScheduleItem> items, 
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
        Guid projectId,
        bool doNotCache = false);
    OverheadCostScheduleItemDto[] ToDtos(IEnumerable<IOverheadCostScheduleItem> items, 
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
        Guid projectId,
        bool doNotCache = false);
    /// <summary>
    /// Unlike the other ToDtos overloads, this one also takes spread groups and returns DTOs of the
    /// WithSpreadGroup type.
    /// </summary>
    DirectCostScheduleItemWithSpreadGroupDto[] ToDtos(IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, IEnumerable<ISpreadGroup> spreadGroups,
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById, Guid projectId, bool doNotCache = false);

    /// <summary>
    /// Single-item form that takes an ICostEstimate directly instead of a dictionary of updatable
    /// estimates.
    /// </summary>
    CostScheduleItemDto ToDto(ICostScheduleItem costScheduleItem, 
        ICostEstimate costEstimate,
        Guid projectId,
        bool doNotCache = false);
    /// <summary>
    /// Single-item counterpart of the spread-group overload, taking exactly one spread group for
    /// the item.
    /// </summary>
    DirectCostScheduleItemWithSpreadGroupDto ToDto(IDirectCostScheduleItem directCostScheduleItem, 
        ICostEstimate costEstimate,
        ISpreadGroup spreadGroup,
        Guid projectId, 
        bool doNotCache = false);

    DirectCostScheduleItemEntityDto CreateDirectScheduleItemEntityDto(IDirectCostScheduleItem item, ICostEstimate costEstimate);

    /// <summary>
    /// Besides the item and its estimate, a data relay DTO needs the item's calculation result and
    /// a dictionary from resource Guid to string.
    /// </summary>
    DataRelayDirectCostScheduleItemDto CreateDataRelayDirectCostScheduleItemDto(IDirectCostScheduleItem item,
        ICostEstimate estimate, IDirectCostScheduleItemCalculationResult results,
        Dictionary<Guid, string> resourceNamesById);

    /// <summary>
    /// Overhead counterpart of the direct data relay builder, taking an overhead item and an
    /// overhead calculation result.
    /// </summary>
    DataRelayOverheadCostScheduleItemDto CreateDataRelayOverheadCostScheduleItemDto(IOverheadCostScheduleItem item,
        ICostEstimate estimate, IOverheadCostScheduleItemCalculationResult result,
        Dictionary<Guid, string> resourceNamesById);

    /// <summary>
    /// Generic entity DTO builder. The new() constraint lets the implementation construct the
    /// requested DTO type, which must derive from CostScheduleItemEntityDto.
    /// </summary>
    TDto CreateEntityDto<TItem, TDto>(TItem item, ICostEstimate costEstimate)
        where TItem : ICostScheduleItem
        where TDto : CostScheduleItemEntityDto, new();

    /// <summary>
    /// Generic result DTO builder. TDto must derive from CostScheduleItemResultDto and have a
    /// parameterless constructor. The resource lookup maps string keys to Guid ids, and the
    /// escalation result is optional with a default of null.
    /// </summary>
    TDto CreateResultDto<TResult, TDto>(TResult itemResult,
        IUpdatableCostEstimate itemCostEstimate,
        ICostEstimateCalculationResult costEstimateCalculationResult,
        IDictionary<string, Guid> resourceIdLookup,
        IEscalationScheduleItemResult escalationResult = null)
        where TResult : ICostScheduleItemCalculationResult
        where TDto : CostScheduleItemResultDto, new();
}
