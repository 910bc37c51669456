/*
 * Maps one subcontractor's comparison result between the domain entity and a protobuf-net
 * contract: its independent cost estimate result, per-item results, percentage difference and
 * rank. Item results go through SubcontractorItemCalculationResultSurrogate and the cost estimate
 * result through CostEstimateCalculationResultSurrogate. PercentageDifference and Rank are
 * nullable here, unlike in the quoter result surrogate, so a missing value stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public CostEstimateCalculationResultSurrogate IndependentCostEstimateCalculationResult { get; }

        [ProtoMember(3)]
        public List<SubcontractorItemCalculationResultSurrogate> Results { get; }

        [ProtoMember(4)]
        public decimal? PercentageDifference { get; }

        [ProtoMember(5)]
        public int? Rank { get; }

        /// <summary>
        /// Only Results is pre-created. The cost estimate result stays null.
        /// </summary>
        public SubcontractorCalculationResultSurrogate()
        {
            Results = new List<SubcontractorItemCalculationResultSurrogate>();
        }

        public SubcontractorCalculationResultSurrogate(Guid id, CostEstimateCalculationResultSurrogate independentCostEstimateCalculationResult,
            List<SubcontractorItemCalculationResultSurrogate> results, decimal? percentageDifference, int? rank)
        {
            Id = id;
            IndependentCostEstimateCalculationResult = independentCostEstimateCalculationResult;
            Results = results;
            PercentageDifference = percentageDifference;
            Rank = rank;
        }

        public static implicit operator SubcontractorCalculationResultSurrogate(SubcontractorCalculationResult value)
        {
            // The cost estimate result is cast to the concrete CostEstimateCalculationResult and
            // then converted by the constructor's surrogate parameter type. Each item result is
            // first cast from its interface to SubcontractorItemCalculationResult, which throws
            // InvalidCastException for any other implementation.
            return value == null ? null : new SubcontractorCalculationResultSurrogate(
                value.Id,
                (CostEstimateCalculationResult)value.IndependentCostEstimateCalculationResult,
                value.Results.Select(i => (SubcontractorItemCalculationResultSurrogate)(SubcontractorItemCalculationResult)i).ToList(),
                value.PercentageDifference,
                value.Rank);
        }

        /// <summary>
        /// Rank and percentage difference are not constructor arguments, so they are set after
        /// construction.
        /// </summary>
        public static implicit operator SubcontractorCalculationResult(SubcontractorCalculationResultSurrogate value)
        {
            // Missing item results become an empty list typed by
            // ISubcontractorItemCalculationResult.
            return value == null ? null : new SubcontractorCalculationResult(
                    value.Id,
                    (CostEstimateCalculationResult)value.IndependentCostEstimateCalculationResult,
                    (value.Results ?? new List<SubcontractorItemCalculationResultSurrogate>())
                        .Select<SubcontractorItemCalculationResultSurrogate, ISubcontractorItemCalculationResult>(i => (SubcontractorItemCalculationResult)i)
                        .ToList())
                {
                    // Initializer assignments run after the constructor. Whatever the constructor
                    // set for these two properties is overwritten by the stored values, including
                    // null.
                    PercentageDifference = value.PercentageDifference,
                    Rank = value.Rank
                };
        }
    }
}
