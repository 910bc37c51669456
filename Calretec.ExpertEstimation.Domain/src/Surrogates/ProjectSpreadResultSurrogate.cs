/*
 * Carries a ProjectSpreadResult through protobuf-net serialization as a flat contract of twenty
 * numbered members. Implicit conversions go both ways: each dictionary is rebuilt with its values
 * converted to or from their own surrogate types, and the scalar, nullable and date values are
 * passed straight across. Either conversion turns null into null, so an absent result stays
 * absent. The serializer reads and writes this type, and domain code converts to and from it at
 * that boundary.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// The ProtoMember numbers identify each value on the wire, so renumbering or reusing a number
    /// would misread data already written in this format.
    /// </summary>
    [ProtoContract]
    public class ProjectSpreadResultSurrogate
    {
        /// <summary>
        /// Keyed by the same Guid as the domain dictionary, and each value is converted through its
        /// own surrogate type.
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<Guid, DirectCostScheduleItemSpreadResultSurrogate> DirectCostScheduleItemSpreadResultsById { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, MatrixSpreadResultsSurrogate> MatrixSpreadResultsByMatrixId { get; }

        [ProtoMember(3)]
        public decimal EffectiveMarkup { get; }

        [ProtoMember(4)]
        public decimal MisallocatedHiddenItems { get; }

        [ProtoMember(5)]
        public decimal MisallocatedOverheads { get; }

        [ProtoMember(6)]
        public decimal MisallocatedRiskAndOpportunities { get; }

        [ProtoMember(7)]
        public decimal MisallocatedPreMarginAdjustments { get; }

        [ProtoMember(8)]
        public decimal MisallocatedMargins { get; }

        [ProtoMember(9)]
        public decimal MisallocatedPostMarginAdjustment { get; }
        
        /// <summary>
        /// Held as DateTimeOffsetSurrogate because the domain value has to be converted to a type
        /// with its own contract before it can be written.
        /// </summary>
        [ProtoMember(10)]
        public DateTimeOffsetSurrogate DateLastCalculated { get; }

        [ProtoMember(11)]
        public bool HasSpreadCalculationBeenPerformed { get; }
        
        /// <summary>
        /// These nullable members are left null when the domain result holds no value for them.
        /// </summary>
        [ProtoMember(12)]
        public decimal? HiddenItemSpread { get; }

        [ProtoMember(13)]
        public decimal? OverheadSpread { get; }

        [ProtoMember(14)]
        public decimal? RiskAndOpportunitySpread { get; }

        [ProtoMember(15)]
        public decimal? PremarginAdjustmentSpread { get; }

        [ProtoMember(16)]
        public decimal? MarginSpread { get; }

        [ProtoMember(17)]
        public decimal? PostMarginAdjustmentSpread { get; }

        [ProtoMember(18)]
        public decimal? SellTotal { get; }

        [ProtoMember(19)]
        public decimal? SellTotalIncludingTax { get; }

        [ProtoMember(20)]
        public decimal? TaxAmount { get; }

        /// <summary>
        /// Starts both dictionaries empty, so an instance built with no arguments never exposes
        /// null maps and entries can be added to them.
        /// </summary>
        public ProjectSpreadResultSurrogate()
        {
            DirectCostScheduleItemSpreadResultsById = 
                new Dictionary<Guid, DirectCostScheduleItemSpreadResultSurrogate>();
            MatrixSpreadResultsByMatrixId = new Dictionary<Guid, MatrixSpreadResultsSurrogate>();
        }
        
        /// <summary>
        /// Both conversion operators fill this constructor by position, and many of the parameters
        /// are decimals, so two neighbouring values swapped at a call site would still compile
        /// while storing figures under the wrong member.
        /// </summary>
        public ProjectSpreadResultSurrogate(
            Dictionary<Guid, DirectCostScheduleItemSpreadResultSurrogate> directCostScheduleItemSpreadResultsById,
            Dictionary<Guid, MatrixSpreadResultsSurrogate> matrixSpreadResultsByMatrixId, 
            decimal effectiveMarkup, 
            decimal misallocatedHiddenItems, 
            decimal misallocatedOverheads, 
            decimal misallocatedRiskAndOpportunities, 
            decimal misallocatedPreMarginAdjustments, 
            decimal misallocatedMargins,  
            decimal misallocatedPostMarginAdjustment, 
            DateTimeOffsetSurrogate dateLastCalculated,
            bool hasSpreadCalculationBeenPerformed,
            decimal? hiddenItemSpread,
            decimal? overheadSpread,
            decimal? riskAndOpportunitySpread,
            decimal? premarginAdjustmentSpread,
            decimal? marginSpread,
            decimal? postMarginAdjustmentSpread,
            decimal? sellTotal,
            decimal? sellTotalIncludingTax,
            decimal? taxAmount)
        {
            DirectCostScheduleItemSpreadResultsById = directCostScheduleItemSpreadResultsById;
            MatrixSpreadResultsByMatrixId = matrixSpreadResultsByMatrixId;
            EffectiveMarkup = effectiveMarkup;
            MisallocatedHiddenItems = misallocatedHiddenItems;
            MisallocatedOverheads = misallocatedOverheads;
            MisallocatedRiskAndOpportunities = misallocatedRiskAndOpportunities;
            MisallocatedPreMarginAdjustments = misallocatedPreMarginAdjustments;
            MisallocatedMargins = misallocatedMargins;
            MisallocatedPostMarginAdjustment = misallocatedPostMarginAdjustment;
            DateLastCalculated = dateLastCalculated;
            HasSpreadCalculationBeenPerformed = hasSpreadCalculationBeenPerformed;
            HiddenItemSpread = hiddenItemSpread;
            OverheadSpread = overheadSpread;
            RiskAndOpportunitySpread = riskAndOpportunitySpread;
            PremarginAdjustmentSpread = premarginAdjustmentSpread;
            MarginSpread = marginSpread;
            PostMarginAdjustmentSpread = postMarginAdjustmentSpread;
            SellTotal = sellTotal;
            SellTotalIncludingTax = sellTotalIncludingTax;
            TaxAmount = taxAmount;
        }

        /// <summary>
        /// Each entry of the direct cost dictionary is first cast to the concrete
        /// DirectCostScheduleItemSpreadResult class. C# does not allow user-defined conversions
        /// from an interface type, so the surrogate conversion can only start from the class, and a
        /// value of any other implementation throws InvalidCastException at this cast. Matrix
        /// values convert directly through their surrogate's operator.
        /// </summary>
        public static implicit operator ProjectSpreadResultSurrogate(ProjectSpreadResult value)
        {
            return value != null
                ? new ProjectSpreadResultSurrogate(
                    value.DirectCostScheduleItemSpreadResultsById.ToDictionaryWithCapacity(
                        i => i.Key,
                        i => (DirectCostScheduleItemSpreadResultSurrogate) (DirectCostScheduleItemSpreadResult) i.Value),
                    value.MatrixSpreadResultsByMatrixId.ToDictionaryWithCapacity(
                        i => i.Key,
                        i => (MatrixSpreadResultsSurrogate) i.Value),
                    value.EffectiveMarkup,
                    value.MisallocatedHiddenItems,
                    value.MisallocatedOverheads,
                    value.MisallocatedRiskAndOpportunities,
                    value.MisallocatedPreMarginAdjustments,
                    value.MisallocatedMargins,
                    value.MisallocatedPostMarginAdjustment,
                    value.DateLastCalculated,
                    value.HasSpreadCalculationBeenPerformed,
                    value.HiddenItemSpread,
                    value.OverheadSpread,
                    value.RiskAndOpportunitySpread,
                    value.PremarginAdjustmentSpread,
                    value.MarginSpread,
                    value.PostMarginAdjustmentSpread,
                    value.SellTotal,
                    value.SellTotalIncludingTax,
                    value.TaxAmount)
                : null;
        }

        /// <summary>
        /// Reverses the mapping in the same argument order: each surrogate value is converted to
        /// DirectCostScheduleItemSpreadResult and then upcast to
        /// IDirectCostScheduleItemSpreadResult, so the rebuilt dictionary holds values of the
        /// interface type. A null surrogate yields null rather than an empty result.
        /// </summary>
        public static implicit operator ProjectSpreadResult(ProjectSpreadResultSurrogate value)
        {
            // The date is passed as the surrogate here, which relies on that surrogate's own
            // conversion back to the domain type.
            return value != null ? new ProjectSpreadResult(
                value.DirectCostScheduleItemSpreadResultsById.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (IDirectCostScheduleItemSpreadResult) (DirectCostScheduleItemSpreadResult) i.Value),
                value.MatrixSpreadResultsByMatrixId.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (MatrixSpreadResults) i.Value),
                value.EffectiveMarkup,
                value.MisallocatedHiddenItems,
                value.MisallocatedOverheads,
                value.MisallocatedRiskAndOpportunities,
                value.MisallocatedPreMarginAdjustments,
                value.MisallocatedMargins,
                value.MisallocatedPostMarginAdjustment,
                value.DateLastCalculated,
                value.HasSpreadCalculationBeenPerformed,
                value.HiddenItemSpread,
                value.OverheadSpread,
                value.RiskAndOpportunitySpread,
                value.PremarginAdjustmentSpread,
                value.MarginSpread,
                value.PostMarginAdjustmentSpread,
                value.SellTotal,
                value.SellTotalIncludingTax,
                value.TaxAmount) : null;
        }

    }
}
