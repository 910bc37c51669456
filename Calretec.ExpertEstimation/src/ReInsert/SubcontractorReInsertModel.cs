using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// The data model for the subcontractor item data model
    /// </summary>
    [DataContract, ProtoContract]
    public sealed class SubcontractorItemReinsertModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorItemReinsertModel"/> class.
        /// For serialization purpose
        /// </summary>
        private SubcontractorItemReinsertModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorItemReinsertModel"/> class.
        /// </summary>
        /// <param name="subcontractorId">The subcontractor identifier <see cref="ISubcontractor"/>.</param>
        /// <param name="subcontractorItem">The subcontractor item <see cref="ISubcontractorItem"/>.</param>
        public SubcontractorItemReinsertModel(Guid subcontractorId, ISubcontractorItem subcontractorItem)
        {
            // The owning subcontractor's id is passed in rather than read from the item, so every
            // item in a subcontractor's Items array carries the same SubcontractorId as its
            // parent.
            SubcontractorId = subcontractorId;
            // The identifiers are copied as they are, so a reinserted item keeps its original Id
            // and still refers to the same comparison item, cost schedule item and rate source
            // subcontractor.
            Id = subcontractorItem.Id;
            SubcontractorComparisonItemId = subcontractorItem.SubcontractorComparisonItemId;
            // QuotedRate, IndependentCostEstimatePercent and the two override quantities are
            // nullable and are copied as they are, so "no value" survives the round trip and is
            // not turned into zero.
            QuotedRate = subcontractorItem.QuotedRate;
            IndependentCostEstimatePercent = subcontractorItem.IndependentCostEstimatePercent;
            Comments = subcontractorItem.Comments;
            Factor = subcontractorItem.Factor;
            OverrideQuantity = subcontractorItem.OverrideQuantity;
            OverrideEstimatedQuantity = subcontractorItem.OverrideEstimatedQuantity;
            ResourceState = subcontractorItem.ResourceState;
            // The cost estimate is rebuilt as plain reinsert models: lines, question defines and
            // managed defines are each materialised with ToArray, so later changes to the live
            // estimate do not reach this snapshot. Each collection must be non-null, since Select
            // throws on null; an empty collection gives an empty array.
            CostEstimate = new CostEstimateReInsertModel(subcontractorItem.CostEstimate.Mode, subcontractorItem.CostEstimate.EstimateRepresents,
                subcontractorItem.CostEstimate.Lines.Select(line => new CostEstimateLineReInsertModel(
                    line.Id, line.LineNumber, line.Description, line.Formula, line.EnteredQuantity, line.EnteredProduction, line.EnteredNumber,
                    line.ResourceId, line.IsExcluded, line.MatrixItemIdentifier, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags)).ToArray(),
                subcontractorItem.CostEstimate.QuestionDefines.Defines.Select(define => new QuestionDefineReInsertModel(define.OrderNumber, define.Name,
                    define.Question, define.Value, define.DefaultValue, define.DecimalPlaces, define.MinValue, define.MaxValue)).ToArray(),
                subcontractorItem.CostEstimate.ManagedDefines.Defines.Select(define => new ManagedDefineReInsertModel(
                    define.OrderNumber, define.Name, define.Description, define.Value, define.Reference,
                    define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.SpreadsheetId)).ToArray());
            // These copies run after the cost estimate is built, so if that step throws, the
            // constructor throws and no partly filled model is returned.
            CostScheduleItemId = subcontractorItem.CostScheduleItemId;
            RateSourceSubcontractorId = subcontractorItem.RateSourceSubcontractorId;
            // UseQuantityOnly is copied as it stands; when true, only the current Quantity and
            // Rate values are to be used when the item is applied.
            UseQuantityOnly = subcontractorItem.UseQuantityOnly;
        }

        /// <summary>
        /// Gets the subcontractor item identifier.
        /// </summary>
        /// <value>
        /// The subcontractor item identifier.
        /// </value>
        [DataMember, ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the subcontractor identifier.
        /// </summary>
        /// <value>
        /// The subcontractor identifier.
        /// </value>
        [DataMember, ProtoMember(2)]
        public Guid SubcontractorId { get; private set; }

        /// <summary>
        /// Gets the schedule identifier for screens with a parent/child relationship eg. Subcontractor -> Subcontractor item.
        /// Required to properly associate this item with other tables as needed.
        /// </summary>
        /// <value>
        /// The cost schedule item id.
        /// </value>
        [DataMember, ProtoMember(3)]
        public Guid CostScheduleItemId { get; private set; }

        /// <summary>
        /// Gets the source <see cref="ISubcontractorComparisonItem"/> identifier.
        /// </summary>
        /// <value>
        /// The source <see cref="ISubcontractorComparisonItem"/> identifier.
        /// </value>
        [DataMember, ProtoMember(4)]
        public Guid SubcontractorComparisonItemId { get; private set; }

        /// <summary>
        /// Gets the quoted rate.
        /// </summary>
        /// <value>
        /// The quoted rate.
        /// </value>
        [DataMember, ProtoMember(5)]
        public decimal? QuotedRate { get; private set; }

        /// <summary>
        /// Gets the independent cost estimate percent.
        /// </summary>
        /// <value>
        /// The independent cost estimate percent.
        /// </value>
        [DataMember, ProtoMember(6)]
        public decimal? IndependentCostEstimatePercent { get; private set; }

        #region Statistics
        /// <summary>
        /// Gets the cost estimate <see cref="CostEstimateReInsertModel" /> for the subcontractor item <see cref="SubcontractorItemReinsertModel" />.
        /// </summary>
        /// <value>
        /// The <see cref="CostEstimateReInsertModel" /> that this <see cref="SubcontractorItemReinsertModel" /> was built from.
        /// </value>
        [DataMember, ProtoMember(7)]
        public CostEstimateReInsertModel CostEstimate { get; private set; }
        #endregion

        /// <summary>
        /// Gets the rate source subcontractor identifier.
        /// </summary>
        /// <value>
        /// The rate source subcontractor identifier.
        /// </value>
        [DataMember, ProtoMember(8)]
        public Guid RateSourceSubcontractorId { get; private set; }

        /// <summary>
        /// Gets the comments.
        /// </summary>
        /// <value>
        /// The comments
        /// </value>
        [DataMember, ProtoMember(9)]
        public string Comments { get; private set; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        [DataMember, ProtoMember(10)]
        public decimal Factor { get; private set; }

        /// <summary>
        /// Gets the overriden CostEstimate Estimated Quantity.
        /// </summary>
        /// <value>
        /// The overriden CostEstimate Estimated Quantity.
        /// </value>
        [DataMember, ProtoMember(11)]
        public decimal? OverrideEstimatedQuantity { get; private set; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        [DataMember, ProtoMember(12)]
        public BaseResourceState ResourceState { get; private set; }

        /// <summary>
        /// Gets the overriden CostEstimate Quantity.
        /// </summary>
        /// <value>
        /// The overriden CostEstimate Quantity.
        /// </value>
        [DataMember, ProtoMember(13)]
        public decimal? OverrideQuantity { get; private set; }

        /// <summary>
        /// Gets a value indicating whether to use only the current Quantity and Rate values when applying.
        /// </summary>
        /// <value>
        ///   <c>true</c> to use only the current Quantity and Rate values; otherwise, <c>false</c>.
        /// </value>
        [DataMember, ProtoMember(14)]
        public bool UseQuantityOnly { get; private set; }
    }

    /// <summary>
    /// The reinsert model model for the subcontractor data transfer
    /// </summary>
    [DataContract, ProtoContract]
    public class SubcontractorReinsertModel
    {
        /// <summary>
        /// Gets the sub contractor identifier.
        /// </summary>
        /// <value>
        /// The sub contractor identifier.
        /// </value>
        [DataMember, ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets the sub contractor name.
        /// </summary>
        /// <value>
        /// The sub contractor name.
        /// </value>
        [DataMember, ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Gets the sub contractor notes.
        /// </summary>
        /// <value>
        /// The sub contractor notes.
        /// </value>
        [DataMember, ProtoMember(3)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets the is automatic proportion.
        /// </summary>
        /// <value>
        /// The is automatic proportion.
        /// </value>
        [DataMember, ProtoMember(4)]
        public bool IsAutomaticProportioned { get; set; }

        /// <summary>
        /// Gets the cost estimate.
        /// </summary>
        /// <value>
        /// The cost estimate.
        /// </value>
        [DataMember, ProtoMember(6)]
        public CostEstimateReInsertModel CostEstimate { get; set; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        [DataMember, ProtoMember(7)]
        public decimal Factor { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is excluded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is excluded; otherwise, <c>false</c>.
        /// </value>
        [DataMember, ProtoMember(8)]
        public bool IsExcluded { get; set; }

        /// <summary>
        /// Gets the Sub Contractor Items
        /// </summary>
        /// <value>
        /// The Sub Contractor Items
        /// </value>
        [DataMember, ProtoMember(5, OverwriteList = true)]
        public SubcontractorItemReinsertModel[] Items { get; set; } = Array.Empty<SubcontractorItemReinsertModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorReinsertModel"/> class.
        /// For serialization purpose
        /// </summary>
        private SubcontractorReinsertModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubcontractorReinsertModel"/> class.
        /// </summary>
        /// <param name="subcontractor">The subcontractor <see cref="ISubcontractor"/>.</param>
        public SubcontractorReinsertModel(ISubcontractor subcontractor)
        {
            // The subcontractor's own Id is kept, and the same value is passed to every item
            // below, so the items can be linked back to this subcontractor after deserialization.
            Id = subcontractor.Id;
            Name = subcontractor.Name;
            Notes = subcontractor.Notes;
            Factor = subcontractor.Factor;
            IsAutomaticProportioned = subcontractor.IsAutomaticProportioned;
            IsExcluded = subcontractor.IsExcluded;
            // This builds the cost estimate the same way as for items, so subcontractor and item
            // estimates have one shape. A null CostEstimate or a null define collection causes an
            // exception here.
            CostEstimate = new CostEstimateReInsertModel(subcontractor.CostEstimate.Mode, subcontractor.CostEstimate.EstimateRepresents,
                subcontractor.CostEstimate.Lines.Select(line => new CostEstimateLineReInsertModel(
                    line.Id, line.LineNumber, line.Description, line.Formula, line.EnteredQuantity, line.EnteredProduction, line.EnteredNumber,
                    line.ResourceId, line.IsExcluded, line.MatrixItemIdentifier, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags)).ToArray(),
                subcontractor.CostEstimate.QuestionDefines.Defines.Select(define => new QuestionDefineReInsertModel(define.OrderNumber, define.Name,
                    define.Question, define.Value, define.DefaultValue, define.DecimalPlaces, define.MinValue, define.MaxValue)).ToArray(),
                subcontractor.CostEstimate.ManagedDefines.Defines.Select(define => new ManagedDefineReInsertModel(
                    define.OrderNumber, define.Name, define.Description, define.Value, define.Reference,
                    define.SpreadsheetNamedReference, define.TokenisedSpreadsheetNamedReference, define.SpreadsheetId)).ToArray());
            // Select is lazy; ToArray on the next line runs it once, so Items holds a fixed
            // snapshot. If the subcontractor has no items, Items is an empty array, not null.
            var convertSubItems = subcontractor.Items.Select(i => new SubcontractorItemReinsertModel(subcontractor.Id, i));
            Items = convertSubItems.ToArray();
        }
    }
}
