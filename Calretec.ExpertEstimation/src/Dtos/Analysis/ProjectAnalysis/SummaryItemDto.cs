/*
 * Base shape for rows in a project cost summary tree. Each row has an int Id and a ParentId,
 * nullable splits for labour, material, plant, subcontract and other, a total, several percentage
 * figures, two colours, unit quantities and carbon factor usage. Most subclasses only fix Name to
 * a localized label through the base constructor. The KnownType and ProtoInclude lists let both
 * serializers read any of the eight listed subclasses through a SummaryItemDto reference.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    /// <summary>
    /// The ProtoInclude tags 10001 to 10008 identify the subclass on the wire, so they must stay
    /// stable and clear of the member tags 1 to 19. A new subclass needs both a KnownType entry and
    /// a ProtoInclude entry.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [KnownType(typeof(ProjectRootSummaryItemDto))]
    [KnownType(typeof(MarginSummaryItemDto))]
    [KnownType(typeof(RiskAndOpportunitiesSummaryItemDto))]
    [KnownType(typeof(PreAdjustmentsSummaryItemDto))]
    [KnownType(typeof(OverheadCostsSummaryItemDto))]
    [KnownType(typeof(DirectCostsSummaryItemDto))]
    [KnownType(typeof(EstimatedCostsSummaryItemDto))]
    [KnownType(typeof(GroupingSummaryItemDto))]
    [ProtoInclude(10001, typeof(ProjectRootSummaryItemDto))]
    [ProtoInclude(10002, typeof(MarginSummaryItemDto))]
    [ProtoInclude(10003, typeof(RiskAndOpportunitiesSummaryItemDto))]
    [ProtoInclude(10004, typeof(PreAdjustmentsSummaryItemDto))]
    [ProtoInclude(10005, typeof(OverheadCostsSummaryItemDto))]
    [ProtoInclude(10006, typeof(DirectCostsSummaryItemDto))]
    [ProtoInclude(10007, typeof(EstimatedCostsSummaryItemDto))]
    [ProtoInclude(10008, typeof(GroupingSummaryItemDto))]
    [DebuggerDisplay("SummaryItem Id = {Id} Name = {Name}")]
    public class SummaryItemDto
    {
        /// <summary>
        /// Replaces the UnitQuantities map the initializer already created. The default name is an
        /// empty string, whereas the protected constructor leaves Name null.
        /// </summary>
        public SummaryItemDto(string name = "")
        {
            UnitQuantities = new Dictionary<string, decimal>();
            Name = name;
        }

        /// <summary>
        /// The field initializers still create both dictionaries, so neither is null after this
        /// constructor runs.
        /// </summary>
        protected SummaryItemDto()
        {
        }
        [ProtoMember(14)]
        [DataMember]
        public Dictionary<string, decimal> UnitQuantities { get; private set; } = new Dictionary<string, decimal>();

        /// <summary>
        /// Tag 19 is the highest member tag. New members need unused numbers that also avoid 10001
        /// to 10008.
        /// </summary>
        [ProtoMember(19)]
        [DataMember]
        public Dictionary<System.Guid, decimal> CarbonFactorUsage { get; private set; } = new Dictionary<System.Guid, decimal>();

        /// <summary>
        /// Only subclasses can set this, and neither base constructor does, so it stays false
        /// unless a subclass changes it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool IsGroupingSummaryItem { get; protected set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int Id { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int ParentId { get; set; }

        /// <summary>
        /// The nullable splits tell "no value" apart from zero, while Total is a plain decimal
        /// defaulting to 0. Nothing here keeps Total equal to the sum of the five splits.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public decimal? Labour { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal? Material { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? Plant { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public decimal? Subcontract { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public decimal? Other { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public decimal Total { get; set; }

        /// <summary>
        /// The percentages are stored exactly as given. This type neither computes them nor fixes
        /// whether they are fractions or values from 0 to 100.
        /// </summary>
        [ProtoMember(11)]
        [DataMember]
        public decimal PercentageOfDirectCost { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public decimal PercentageOfTotalCost { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public decimal PercentageOfContractValue { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public SerializableColor PrimaryColour { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public SerializableColor SecondaryColour { get; set; }

        [ProtoMember(17)]
        [DataMember]
        public bool IsSummarisedItem { get; set; }

        /// <summary>
        /// This has tag 18, one below CarbonFactorUsage, even though it is declared last. Only the
        /// tags fix the wire layout.
        /// </summary>
        [ProtoMember(18)]
        [DataMember]
        public decimal PercentageOfParentValue { get; set; }
    }
}
