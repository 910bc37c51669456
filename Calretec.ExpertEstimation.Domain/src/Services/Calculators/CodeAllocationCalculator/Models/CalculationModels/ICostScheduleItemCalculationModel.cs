/*
 * Declares the read-only view of a cost schedule item used by the code allocation calculator:
 * identity, hierarchy, quantities, totals, resource usage and escalation lookups.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels
{
    public interface ICostScheduleItemCalculationModel
    {
        /// <summary>
        /// HasResultData and HasEscalationData report which parts of the model are populated.
        /// </summary>
        bool HasResultData { get; }

        bool HasEscalationData { get; }

        Guid Id { get; }

        Guid ParentId { get; }

        /// <summary>
        /// ResourceId is nullable, and so is the argument of GetResourceEscalationValue, so an item
        /// without a resource can pass its id straight through.
        /// </summary>
        Guid? ResourceId { get; }

        Guid CostEstimateId { get; }

        Guid CostEstimateCalculationResultId { get; }

        int LineNumber { get; }

        decimal? Quantity { get; }

        decimal? EstimatedQuantity { get; }

        CostScheduleItemMode Mode { get; }

        bool IsRoot { get; }

        /// <summary>
        /// EffectiveParentId and IsEffectivelyExcluded sit beside ParentId and IsRoot, giving a
        /// view of parent and exclusion separate from the raw hierarchy.
        /// </summary>
        Guid EffectiveParentId { get; }

        bool IsEffectivelyExcluded { get; }

        bool IsSummation { get; }

        /// <summary>
        /// Totals are nullable decimals and come in pairs, one for the item and one for its cost
        /// estimate. Each has a variant that leaves out resources with sell rates.
        /// </summary>
        decimal? EstimatedTotal { get; }

        decimal? CostEstimateEstimatedTotal { get; }

        decimal? EstimatedTotalExcludingResourcesWithSellRates { get; }

        decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; }

        CostScheduleItemType ItemType { get; }

        /// <summary>
        /// Maps each resource type to a nullable total, so an absent type and a null total are
        /// distinct cases.
        /// </summary>
        IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }

        ResourceUsage ResourceUsage { get; }

        ResourceUsage CostEstimateResourceUsage { get; }

        /// <summary>
        /// Escalation getters return plain decimals, unlike the nullable totals above.
        /// </summary>
        decimal GetResourceEscalationValue(Guid? resourceId);

        decimal GetResourceTypeEscalationValue(ResourceType type);
    }
}
