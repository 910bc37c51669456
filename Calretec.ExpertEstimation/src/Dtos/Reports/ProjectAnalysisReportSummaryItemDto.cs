/*
 * Abstract base for the rows of a project analysis report summary. The KnownType attributes list
 * the concrete row types for DataContract, and each ProtoInclude gives one of those types a
 * protobuf-net field number. Each row holds an Id and a ParentId, cost amounts split into five
 * categories, a total and four percentages. It also holds per-unit quantities and carbon factor
 * usage keyed by Guid. Subclasses supply the name and the dictionaries through the protected
 * constructors. The parameterless constructor leaves Name null and both dictionaries empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    /// <summary>
    /// The ProtoInclude numbers 91101 to 91108 identify each subtype in the protobuf stream. They
    /// must stay unique and unchanged for stored data to keep reading, and they must not collide
    /// with this class's own member numbers, which run from 100 to 118.
    /// </summary>
    [DataContract, ProtoContract, KnownType(typeof(ProjectRootReportSummaryItemDto)), KnownType(typeof(MarginReportSummaryItemDto)),
     KnownType(typeof(RiskAndOpportunitiesReportSummaryItemDto)), KnownType(typeof(PreAdjustmentsReportSummaryItemDto)),
     KnownType(typeof(OverheadCostsReportSummaryItemDto)), KnownType(typeof(DirectCostsReportSummaryItemDto)), KnownType(typeof(EstimatedCostsReportSummaryItemDto)), KnownType(typeof(GroupingReportSummaryItemDto)),
     ProtoInclude(91101, typeof(ProjectRootReportSummaryItemDto)), ProtoInclude(91102, typeof(MarginReportSummaryItemDto)),
     ProtoInclude(91103, typeof(RiskAndOpportunitiesReportSummaryItemDto)), ProtoInclude(91104, typeof(PreAdjustmentsReportSummaryItemDto)),
     ProtoInclude(91105, typeof(OverheadCostsReportSummaryItemDto)), ProtoInclude(91106, typeof(DirectCostsReportSummaryItemDto)), ProtoInclude(91107, typeof(EstimatedCostsReportSummaryItemDto)), ProtoInclude(91108, typeof(GroupingReportSummaryItemDto))]
    public abstract class ProjectAnalysisReportSummaryItemDto
    {
        /// <summary>
        /// Starts empty when an instance is built with a constructor. Both constructors that take
        /// unitQuantities replace it with a copy.
        /// </summary>
        [DataMember, ProtoMember(115)]
        public Dictionary<string, decimal> UnitQuantities { get; private set; } = new Dictionary<string, decimal>();

        /// <summary>
        /// Unlike UnitQuantities, both constructors store the caller's dictionary itself rather
        /// than a copy. Later changes made through the caller's reference therefore show up here,
        /// and a null argument is stored as null.
        /// </summary>
        [DataMember, ProtoMember(118)]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; private set; } = new Dictionary<Guid, decimal>();

        protected ProjectAnalysisReportSummaryItemDto() { }

        /// <summary>
        /// Copying unitQuantities into a new Dictionary throws ArgumentNullException when it is
        /// null. IsGroupingSummaryItem keeps its default of false.
        /// </summary>
        protected ProjectAnalysisReportSummaryItemDto(string name, IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage)
        {
            this.Name           = name;
            this.UnitQuantities = new Dictionary<string, decimal>(unitQuantities);
            this.CarbonFactorUsage = carbonFactorUsage;
        }

        /// <summary>
        /// A call with exactly three arguments binds to the overload above, because C# prefers a
        /// candidate that needs no default argument. This overload is therefore reached only when
        /// isGroupingSummaryItem is passed explicitly.
        /// </summary>
        protected ProjectAnalysisReportSummaryItemDto(string name, IDictionary<string, decimal> unitQuantities, Dictionary<Guid, decimal> carbonFactorUsage, bool isGroupingSummaryItem = false)
        {
            this.Name           = name;
            this.UnitQuantities = new Dictionary<string, decimal>(unitQuantities);
            this.CarbonFactorUsage = carbonFactorUsage;
            this.IsGroupingSummaryItem = isGroupingSummaryItem;
        }

        [DataMember, ProtoMember(100)]
        public bool IsGroupingSummaryItem
        {
            get;
            set;
        }

        [DataMember, ProtoMember(101)]
        public string SummaryItemIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// Because the setter is private, within this class only the two constructors that take a
        /// name assign it.
        /// </summary>
        [DataMember, ProtoMember(102)]
        public string Name { get; private set; }

        [DataMember, ProtoMember(103)]
        public int Id { get; set; }

        [DataMember, ProtoMember(104)]
        public int ParentId { get; set; }

        /// <summary>
        /// Nothing in this class derives Total from the five nullable category amounts. Whoever
        /// builds the row sets each of them separately.
        /// </summary>
        [DataMember, ProtoMember(105)]
        public decimal? Labour { get; set; }

        [DataMember, ProtoMember(106)]
        public decimal? Material { get; set; }

        [DataMember, ProtoMember(107)]
        public decimal? Plant { get; set; }

        [DataMember, ProtoMember(108)]
        public decimal? Subcontract { get; set; }

        [DataMember, ProtoMember(109)]
        public decimal? Other { get; set; }

        [DataMember, ProtoMember(110)]
        public decimal Total { get; set; }

        /// <summary>
        /// The four percentages are stored exactly as given, with no range or scale enforced here.
        /// </summary>
        [DataMember, ProtoMember(111)]
        public decimal PercentageOfDirectCost { get; set; }

        [DataMember, ProtoMember(112)]
        public decimal PercentageOfTotalCost { get; set; }

        [DataMember, ProtoMember(113)]
        public decimal PercentageOfContractValue { get; set; }

        [DataMember, ProtoMember(114)]
        public decimal PercentageOfParent { get; set; }

        [DataMember, ProtoMember(116)]
        public SerializableColor PrimaryColour { get; set; }

        [DataMember, ProtoMember(117)]
        public SerializableColor SecondaryColour { get; set; }
    }
}
