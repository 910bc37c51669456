/*
 * Snapshot of a whole project's spread calculation. It holds per-item results for direct cost
 * schedule items keyed by Id, matrix results keyed by matrix Id, an effective markup, six
 * misallocated amounts, nullable spread totals for each pool, sell and tax figures, the time of
 * the last calculation and a flag recording whether a calculation has been performed. It contains
 * no logic: the full constructor copies each argument into the property with the matching name,
 * and every property is publicly settable. SpreadResults owns one of these and clears its flag
 * when it is handed a null result.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectSpreadResultSurrogate))]
    public class ProjectSpreadResult : IGetPersisted
    {
        /// <summary>
        /// A new result has empty dictionaries, zero for every non-nullable decimal, null for every
        /// nullable amount, false for the flag and the default DateTimeOffset.
        /// </summary>
        public ProjectSpreadResult()
        {
            DirectCostScheduleItemSpreadResultsById =
                new Dictionary<Guid, IDirectCostScheduleItemSpreadResult>();
            MatrixSpreadResultsByMatrixId = new Dictionary<Guid, MatrixSpreadResults>();
        }

        /// <summary>
        /// Every argument after the two dictionaries is a decimal or a nullable decimal, so
        /// swapping two arguments of the same type still compiles. misallocatedPremarginAdjustments
        /// is stored in MisallocatedPreMarginAdjustments.
        /// </summary>
        public ProjectSpreadResult(
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> directCostScheduleItemSpreadResultsById,
            IDictionary<Guid, MatrixSpreadResults> matrixSpreadResultsByMatrixId,
            decimal effectiveMarkup,
            decimal misallocatedHiddenItems, 
            decimal misallocatedOverheads, 
            decimal misallocatedRiskAndOpportunities, 
            decimal misallocatedPremarginAdjustments, 
            decimal misallocatedMargins, 
            decimal misallocatedPostMarginAdjustment,
            DateTimeOffset dateLastCalculated,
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
            MisallocatedPreMarginAdjustments = misallocatedPremarginAdjustments;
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
        /// Values are held through the interface, so any IDirectCostScheduleItemSpreadResult
        /// implementation can be stored under an Id.
        /// </summary>
        public IDictionary<Guid, IDirectCostScheduleItemSpreadResult>
            DirectCostScheduleItemSpreadResultsById { get; set; }

        public IDictionary<Guid, MatrixSpreadResults> MatrixSpreadResultsByMatrixId { get; set; }
        /// <summary>
        /// These amounts are not nullable and are zero until set, unlike the spread totals further
        /// down.
        /// </summary>
        public decimal EffectiveMarkup { get; set; }
        public decimal MisallocatedHiddenItems { get; set; }
        public decimal MisallocatedOverheads { get; set; }
        public decimal MisallocatedRiskAndOpportunities { get; set; }
        public decimal MisallocatedPreMarginAdjustments { get; set; }
        public decimal MisallocatedMargins { get; set; }
        public decimal MisallocatedPostMarginAdjustment { get; set; }
        public DateTimeOffset DateLastCalculated { get; set; }
        /// <summary>
        /// SpreadResults.SetProjectSpreadResult sets this to false when it receives a null result,
        /// and leaves every other value on this object in place.
        /// </summary>
        public bool HasSpreadCalculationBeenPerformed { get; set; }
        /// <summary>
        /// Nullable, so a value that was never computed stays distinct from a computed zero.
        /// </summary>
        public decimal? HiddenItemSpread { get; set; }
        public decimal? OverheadSpread { get; set; }
        public decimal? RiskAndOpportunitySpread { get; set; }
        public decimal? PremarginAdjustmentSpread { get; set; }
        public decimal? MarginSpread { get; set; }
        public decimal? PostMarginAdjustmentSpread { get; set; }
        /// <summary>
        /// SellTotal, SellTotalIncludingTax and TaxAmount are set independently; this class does
        /// not derive any one of them from the others.
        /// </summary>
        public decimal? SellTotal { get; set; }
        public decimal? SellTotalIncludingTax { get; set; }
        public decimal? TaxAmount { get; set; }
    }
}
