/*
 * Represents one subcontractor's entry against a comparison item: its quoted rate, factor,
 * quantity overrides, resource state and its own cost estimate. The creation constructor generates
 * a new Id, starts with an empty cost estimate in default modes, points the rate source at the
 * subcontractor itself, and leaves the quoted rate and percentage unset. The JSON constructor
 * restores every field, including an existing cost estimate and Id. State then changes through
 * SetQuotedRate, UpdateItem and ResetCostEstimateLines. Of these, only ResetCostEstimateLines
 * raises a domain fact. The rate-source region presents the comparison item id, rate source
 * subcontractor and quoted rate under interface names.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate
{
    /// <summary>
    /// Protobuf-net serializes through this surrogate type instead of through these properties
    /// directly.
    /// </summary>
    [ProtoContract(Surrogate = typeof(Surrogates.SubcontractorItemSurrogate))]
    public class SubcontractorItem : Entity,
                                     ISubcontractorItem
    {
        public SubcontractorItem()
        {
        }

        /// <summary>
        /// The comparison item id comes before the comparison id here, but the JSON constructor
        /// takes them in the reverse order. Positional calls must follow each signature exactly.
        /// </summary>
        public SubcontractorItem(Guid subcontractorComparisonItemId,
                                 Guid subcontractorComparisonId,
                                 Guid costScheduleItemId,
                                 Guid subcontractorId,
                                 string comments,
                                 decimal factor,
                                 BaseResourceState resourceState,
                                 decimal? overrideQuantity,
                                 decimal? overrideEstimatedQuantity,
                                 bool useQuantityOnly) : base(Guid.NewGuid())
        {
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            SubcontractorComparisonId = subcontractorComparisonId;
            CostScheduleItemId = costScheduleItemId;
            SubcontractorId = subcontractorId;
            // Both enum arguments take their default values. ResetCostEstimateLines can change the
            // calculation mode later, but the represented value is fixed at this default.
            CostEstimate = new CostEstimate(default(CostEstimateCalculationMode), default(EstimateRepresents));
            // The rate source starts as the item's own subcontractor. UpdateItem can point it at a
            // different one, while SubcontractorId itself never changes.
            RateSourceSubcontractorId = subcontractorId;
            Comments = comments;
            Factor = factor;
            OverrideQuantity = overrideQuantity;
            OverrideEstimatedQuantity = overrideEstimatedQuantity;
            ResourceState = resourceState;
            UseQuantityOnly = useQuantityOnly;
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor and matches JSON property names to parameter
        /// names. The Id is restored from the data rather than generated.
        /// </summary>
        [JsonConstructor]
        public SubcontractorItem(Guid id,
                                 Guid subcontractorComparisonId,
                                 Guid subcontractorComparisonItemId,
                                 Guid costScheduleItemId,
                                 Guid subcontractorId,
                                 string comments,
                                 decimal factor,
                                 BaseResourceState resourceState,
                                 decimal? overrideQuantity,
                                 decimal? overrideEstimatedQuantity,
                                 decimal? quotedRate,
                                 decimal? independentCostEstimatePercent,
                                 IUpdatableCostEstimate costEstimate,
                                 Guid rateSourceSubcontractorId,
                                 bool useQuantityOnly) : base(id)
        {
            SubcontractorComparisonId = subcontractorComparisonId;
            SubcontractorComparisonItemId = subcontractorComparisonItemId;
            CostScheduleItemId = costScheduleItemId;
            SubcontractorId = subcontractorId;
            Comments = comments;
            Factor = factor;
            OverrideQuantity = overrideQuantity;
            OverrideEstimatedQuantity = overrideEstimatedQuantity;
            QuotedRate = quotedRate;
            IndependentCostEstimatePercent = independentCostEstimatePercent;
            CostEstimate = costEstimate;
            RateSourceSubcontractorId = rateSourceSubcontractorId;
            ResourceState = resourceState;
            UseQuantityOnly = useQuantityOnly;
        }

        /// <summary>
        /// The subcontractor, comparison item and comparison ids are fixed after construction.
        /// CostScheduleItemId and OverrideQuantity are the only publicly settable values.
        /// </summary>
        public Guid SubcontractorId { get; }
        public Guid SubcontractorComparisonItemId { get; }
        public Guid CostScheduleItemId { get; set; }
        public Guid SubcontractorComparisonId { get; }
        public Guid RateSourceSubcontractorId { get; private set; }
        public string Comments { get; private set; }
        public decimal? OverrideQuantity { get; set; }
        public decimal? OverrideEstimatedQuantity { get; private set; }
        public decimal? QuotedRate { get; private set; }
        public decimal? IndependentCostEstimatePercent { get; private set; }
        /// <summary>
        /// The reference is get-only, but ResetCostEstimateLines still empties and refills the
        /// estimate's lines in place.
        /// </summary>
        public IUpdatableCostEstimate CostEstimate { get; }

        public decimal Factor { get; private set; }
        public BaseResourceState ResourceState { get; private set; }
        public bool UseQuantityOnly { get; private set; }


        #region IHaveRateSourceFields implementation

        /// <summary>
        /// RateItemId is the comparison item id, not this entity's own Id.
        /// </summary>
        public Guid RateItemId => this.SubcontractorComparisonItemId;

        public Guid RateSourceId => this.RateSourceSubcontractorId;

        public decimal? Rate => this.QuotedRate;

        #endregion  // IHaveRateSourceFields implementation

        /// <summary>
        /// Nullable equality treats two nulls as equal, so repeating the current value is a no-op.
        /// Decimal equality also ignores scale: with 1.0 stored, passing 1.00 leaves 1.0 in place.
        /// </summary>
        public void SetQuotedRate(decimal? quotedRate)
        {
            var oldRate = this.QuotedRate;
            if (oldRate == quotedRate)
                return;
            this.QuotedRate = quotedRate;
        }

        /// <summary>
        /// Each field is compared and assigned only when it differs. No domain fact is raised for
        /// any change. The subcontractorId argument sets RateSourceSubcontractorId, not the
        /// immutable SubcontractorId.
        /// </summary>
        public void UpdateItem(Guid projectId,
                               Guid subcontractorId,
                               decimal? independentCostEstimatePercent,
                               string comments,
                               decimal factor,
                               BaseResourceState resourceState,
                               decimal? overrideQuantity,
                               decimal? estimatedQuantity,
                               bool useQuantityOnly)
        {
            var oldIndependentCostEstimatePercent = IndependentCostEstimatePercent;
            if (oldIndependentCostEstimatePercent != independentCostEstimatePercent)
            {
                IndependentCostEstimatePercent = independentCostEstimatePercent;
            }

            // Switching the rate source changes what RateSourceId reports for this item.
            if (RateSourceSubcontractorId != subcontractorId)
            {
                RateSourceSubcontractorId = subcontractorId;
            }

            if (Comments != comments)
            {
                Comments = comments;
            }

            if (Factor != factor)
            {
                Factor = factor;
            }

            var oldOverrideQuantity = OverrideQuantity;
            if (oldOverrideQuantity != overrideQuantity)
            {
                OverrideQuantity = overrideQuantity;
            }

            // The estimatedQuantity argument feeds OverrideEstimatedQuantity, which can be set
            // only here or by a constructor.
            var oldOverrideEstimatedQuantity = OverrideEstimatedQuantity;
            if (oldOverrideEstimatedQuantity != estimatedQuantity)
            {
                OverrideEstimatedQuantity = estimatedQuantity;
            }

            if (ResourceState != resourceState)
            {
                ResourceState = resourceState;
            }

            if (UseQuantityOnly != useQuantityOnly)
            {
                UseQuantityOnly = useQuantityOnly;
            }
        }

        /// <summary>
        /// The steps run in order: remove every line, set the mode, insert the supplied lines
        /// sorted by line number, then raise one fact. A null lines argument makes OrderBy throw
        /// after the existing lines are already removed.
        /// </summary>
        public void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, System.Collections.Generic.IEnumerable<Dtos.CostEstimates.CostEstimateLineDto> lines)
        {
            this.CostEstimate.RemoveAllLines(projectId);
            this.CostEstimate.SetMode(mode);
            // Sorting fixes insertion order whatever the input order. Line numbers 3, 1, 2 are
            // inserted as 1, 2, 3, and equal numbers keep their input order because OrderBy is
            // stable.
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                // Each line is rebuilt from its transfer object. Its Id is kept, so callers can
                // still match it to the line it replaces.
                var costEstimateLine = new CostEstimateLine(line.Id,
                                                            line.LineNumber,
                                                            line.Name,
                                                            line.Quantity,
                                                            line.Production,
                                                            line.Number,
                                                            line.ResourceId,
                                                            line.MatrixItemIdentifier,
                                                            line.Formula,
                                                            line.IsExcluded,
                                                            line.Highlight,
                                                            line.IsBold,
                                                            line.IsUnderlined,
                                                            line.IsItalics,
                                                            line.Tags);
                this.CostEstimate.InsertLine(projectId, costEstimateLine);
            }

            // The fact is raised once, after every line is inserted, not once per line. It carries
            // the comparison id, the subcontractor id and this item.
            DomainFacts.Raise(new SubcontractorItemCostEstimateChanged(projectId,
                                                                       this.SubcontractorComparisonId,
                                                                       this.SubcontractorId,
                                                                       this));
        }
    }
}
