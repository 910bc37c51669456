/*
 * Carries one calculated margin for one resource type, split into the parts it was earned on, and
 * is written and read with protobuf-net. The public constructor takes every amount. Create copies
 * another implementation of the interface. CreateFromCalculation scales a project-wide calculator
 * result down to one resource type by its weighting.
 */
using System;
using Calretec.ExpertEstimation.Calculations.Calculators.Margin;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// One project margin (e.g. Overall) calculated for one resource type.
    /// </summary>
    [ProtoContract]
    public class ProjectMarginCalculationResult : IProjectMarginCalculationResult
    {
        /// <summary>
        /// Needed by protobuf-net, which creates the object empty and then fills the tagged members
        /// through their private setters.
        /// </summary>
        public ProjectMarginCalculationResult()
        {
        }

        public ProjectMarginCalculationResult(Guid id, decimal margin, decimal contractValueMargin, decimal directTotalCostMargin,
            decimal overheadTotalCostMargin, decimal directEscalationTotalCostMargin, decimal overheadEscalationTotalCostMargin,
            decimal riskAndOpportunitiesTotalCostMargin, decimal premarginAdjustmentTotalCostMargin)
        {
            Id = id;
            Margin = margin;
            ContractValueMargin = contractValueMargin;
            DirectTotalCostMargin = directTotalCostMargin;
            OverheadTotalCostMargin = overheadTotalCostMargin;
            DirectEscalationTotalCostMargin = directEscalationTotalCostMargin;
            OverheadEscalationTotalCostMargin = overheadEscalationTotalCostMargin;
            RiskAndOpportunitiesTotalCostMargin = riskAndOpportunitiesTotalCostMargin;
            PremarginAdjustmentTotalCostMargin = premarginAdjustmentTotalCostMargin;
        }

        /// <summary>
        /// The ProtoMember numbers are the field tags in the serialized data. Renumbering a member
        /// means data already written no longer maps onto it.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// The whole margin: the part on total cost plus the part on contract value.
        /// </summary>
        [ProtoMember(2)]
        public decimal Margin { get; private set; }

        /// <summary>
        /// This is the part of Margin earned on contract value, so Margin minus this value is the
        /// part earned on total cost.
        /// </summary>
        [ProtoMember(3)]
        public decimal ContractValueMargin { get; private set; }

        [ProtoMember(4)]
        public decimal DirectTotalCostMargin { get; private set; }

        [ProtoMember(5)]
        public decimal OverheadTotalCostMargin { get; private set; }

        [ProtoMember(6)]
        public decimal DirectEscalationTotalCostMargin { get; private set; }

        [ProtoMember(7)]
        public decimal OverheadEscalationTotalCostMargin { get; private set; }

        [ProtoMember(8)]
        public decimal RiskAndOpportunitiesTotalCostMargin { get; private set; }

        [ProtoMember(9)]
        public decimal PremarginAdjustmentTotalCostMargin { get; private set; }

        /// <summary>
        /// A copy of any margin result.
        /// </summary>
        public static ProjectMarginCalculationResult Create(IProjectMarginCalculationResult result)
        {
            // A null result throws NullReferenceException.
            return new ProjectMarginCalculationResult(result.Id, result.Margin, result.ContractValueMargin, result.DirectTotalCostMargin,
                result.OverheadTotalCostMargin, result.DirectEscalationTotalCostMargin, result.OverheadEscalationTotalCostMargin,
                result.RiskAndOpportunitiesTotalCostMargin, result.PremarginAdjustmentTotalCostMargin);
        }

        /// <summary>
        /// The share of a project-wide margin result that falls to one resource type: every amount
        /// times <paramref name="resourceTypeWeighting"/> (none when it is unknown).
        /// </summary>
        public static ProjectMarginCalculationResult CreateFromCalculation(Guid marginId, RegularMarginCalculatorResult result, decimal? resourceTypeWeighting)
        {
            // A null weighting becomes 0, which makes every amount of the result 0.
            var weighting = resourceTypeWeighting ?? decimal.Zero;
            // Example: a calculator Total of 200, a ContractValueMargin of 50 and a weighting of
            // 0.25 give a Margin of (200 + 50) × 0.25 = 62.5 and a ContractValueMargin of 12.5.
            // Every other part is its calculator value times 0.25.
            return new ProjectMarginCalculationResult(
                marginId,
                (result.Total + result.ContractValueMargin) * weighting,
                result.ContractValueMargin * weighting,
                result.DirectMargin * weighting,
                result.OverheadMargin * weighting,
                result.DirectEscalationMargin * weighting,
                result.OverheadEscalationMargin * weighting,
                result.RiskAndOpportunitiesMargin * weighting,
                result.PremarginAdjustmentMargin * weighting);
        }
    }
}
