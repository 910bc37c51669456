/*
 * Holds the figures calculated for one subcontractor item as an entity that cannot change once
 * constructed. FromCalculation builds it from a SubcontractorItemCalculationResponse: it copies
 * the response's factor, rates and totals, attaches the given cost estimate result and resource
 * state, and uses the item's id as the entity id. Every property is get-only, so its values are
 * fixed when a constructor runs.
 */
using System;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.SubcontractorComparison;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate
{
    /// <summary>
    /// Stored outcome of calculating one subcontractor item. Serialized through a surrogate, so new
    /// fields must be added there as well.
    /// </summary>
    [ProtoContract(Surrogate = typeof(SubcontractorItemCalculationResultSurrogate))]
    public sealed class SubcontractorItemCalculationResult : Entity,
        ISubcontractorItemCalculationResult
    {
        /// <summary>
        /// The parameterless instance is marked NonPersistent, unlike constructed results, which
        /// take the state they are given.
        /// </summary>
        public SubcontractorItemCalculationResult()
        {
            // Only ResourceState is set here. The decimals stay 0, the nullable figures stay null
            // and CostEstimateCalculationResult stays null.
            ResourceState = BaseResourceState.Unplugged;
        }

        /// <summary>
        /// Stores each argument as given, with no checks. A null costEstimateCalculationResult or
        /// null nullable figures are kept as they are, and id goes to the Entity base.
        /// </summary>
        public SubcontractorItemCalculationResult(Guid id,
                                                  decimal effectiveFactor,
                                                  decimal? factoredRate,
                                                  decimal? quotedTotalFactored,
                                                  decimal? independentCostEstimateAllocatedTotal,
                                                  ICostEstimateCalculationResult costEstimateCalculationResult,
                                                  BaseResourceState resourceState,
                                                  decimal subcontractorRate,
                                                  decimal total)
            : base(id)
        {
            EffectiveFactor = effectiveFactor;
            FactoredRate = factoredRate;
            QuotedTotalFactored = quotedTotalFactored;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            // The subcontractorRate argument is exposed as Rate.
            Rate = subcontractorRate;
            Total = total;
            ResourceState = resourceState;
        }

        public decimal EffectiveFactor { get; }
        /// <summary>
        /// The three nullable figures stay null whenever the source supplies null. EffectiveFactor,
        /// Rate and Total always hold a value, which is 0 at the least.
        /// </summary>
        public decimal? FactoredRate { get; }
        public decimal? QuotedTotalFactored { get; }
        public decimal? IndependentCostEstimateAllocatedTotal { get; }
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
        public BaseResourceState ResourceState { get; }
        public decimal Rate { get; }
        public decimal Total { get; }

        /// <summary>
        /// The result takes the subcontractor item's id, so it can be found by that item id. Its
        /// total is the response's SubcontractorTotal.
        /// </summary>
        public static ISubcontractorItemCalculationResult FromCalculation(Guid subcontractorItemId,
                                                                          BaseResourceState resourceState,
                                                                          ICostEstimateCalculationResult costEstimateCalculationResult,
                                                                          SubcontractorItemCalculationResponse itemCalculationResponse)
        {
            // The arguments are positional and several share a decimal type, so swapping two of
            // them, such as FactoredRate and QuotedTotalFactored, would still compile but store
            // wrong figures. A null itemCalculationResponse throws NullReferenceException on the
            // first property read.
            return new SubcontractorItemCalculationResult(
                subcontractorItemId,
                itemCalculationResponse.EffectiveFactor,
                itemCalculationResponse.FactoredRate,
                itemCalculationResponse.QuotedTotalFactored,
                itemCalculationResponse.IndependentCostEstimateAllocatedTotal,
                costEstimateCalculationResult,
                resourceState,
                itemCalculationResponse.SubcontractorRate,
                itemCalculationResponse.SubcontractorTotal);
        }
    }
}
