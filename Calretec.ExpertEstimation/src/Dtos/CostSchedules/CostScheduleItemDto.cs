using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    /// <summary>
    /// Base wire contract for every schedule line. Base members use 100 to 157 (plus 1050), and
    /// subtype tags 10001 and 10002 sit above that range so the two cannot collide. A new base
    /// member must avoid both.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(10001, typeof(DirectCostScheduleItemDto))]
    [ProtoInclude(10002, typeof(OverheadCostScheduleItemDto))]
    public abstract class CostScheduleItemDto
    {
        /// <summary>
        /// Unique Id For Line
        /// </summary>
        [ProtoMember(100)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// User Presentable Line Number
        /// </summary>
        [ProtoMember(101)]
        [DataMember]
        public int LineNumber { get; set; }
        
        /// <summary>
        /// User visible resource  name
        /// </summary>
        [ProtoMember(102)]
        [DataMember]
        public string ResourceName { get; set; }

        /// <summary>
        /// Related resource id
        /// </summary>
        [ProtoMember(103)]
        [DataMember]
        public Guid? ResourceId { get; set; }

        /// <summary>
        /// Collection of Resource Types and their associated quantities
        /// </summary>
        [ProtoMember(104)]
        [DataMember]
        public ResourceUsageDto ResourceUsage { get; set; }

        /// <summary>
        /// Collection of Resource Types and their associated quantities (when
        /// resource usages in used)
        /// </summary>
        [ProtoMember(1050)]
        [DataMember]
        public ResourceUsageDto CombinedResourceUsage { get; set; }

        /// <summary>
        /// Descriptive Identifier for Line (based on itemNumberPrefix in Resource)
        /// </summary>
        [ProtoMember(106)]
        [DataMember]
        public string ItemNumber { get; set; }

        /// <summary>
        /// Line Description
        /// </summary>
        [ProtoMember(107)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Whether line has been excluded from Project
        /// </summary>
        [ProtoMember(108)]
        [DataMember]
        public bool ExcludedFromProject { get; set; }

        /// <summary>
        /// Quantity allocated to this Line (will be disabled for summations - editable for detail lines)
        /// </summary>
        [ProtoMember(109)]
        [DataMember]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Sum of quantity for all contained cost drivers
        /// </summary>
        [ProtoMember(110)]
        [DataMember]
        public decimal? EstimatedQuantity { get; set; }

        /// <summary>
        /// Descriptor for Unit of Measure used with Quantity
        /// </summary>
        [ProtoMember(111)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// Overall Estimated Rate (cost driver detail lines - derived; summation lines - user provided)
        /// </summary>
        [ProtoMember(112)]
        [DataMember]
        public decimal? EstimatedRate { get; set; }

        /// <summary>
        /// Overall Estimated total (derived)
        /// </summary>
        [ProtoMember(113)]
        [DataMember]
        public decimal? EstimatedTotal { get; set; }

        /// <summary>
        /// Overall Estimated total (derived), exlcuding any resources with a sell rate
        /// </summary>
        [ProtoMember(114)]
        [DataMember]
        public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }

        /// <summary>
        /// Overall Estimated Rate from Linked Cost Estimate (Cost Drivers Only)
        /// </summary>
        [ProtoMember(115)]
        [DataMember]
        public decimal? CostEstimateEstimatedRate { get; set; }

        /// <summary>
        /// Overall Estimated Total from Linked Cost Estimate (Cost Drivers Only)
        /// </summary>
        [ProtoMember(116)]
        [DataMember]
        public decimal? CostEstimateEstimatedTotal { get; set; }

        /// <summary>
        /// Overall Estimated Total from Linked Cost Estimate (Cost Drivers Only), exlcuding any resources with a sell rate
        /// </summary>
        [ProtoMember(117)]
        [DataMember]
        public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; set; }

        /// <summary>
        /// Sum of Resources By Type
        /// </summary>
        [ProtoMember(118, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } =
            new Dictionary<ResourceType, decimal?>();

        /// <summary>
        /// Sum of Resources By Type Estimated from Costing Estimate
        /// </summary>
        [ProtoMember(119, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; set; } =
            new Dictionary<ResourceType, decimal?>();

        /// <summary>
        /// State of Line (Valid; Errors; Warnings etc)
        /// </summary>
        [ProtoMember(120)]
        [DataMember]
        public CostScheduleItemState ItemState { get; set; }

        /// <summary>
        /// Identifies type of Line (Summation; Detail)
        /// </summary>
        [ProtoMember(121)]
        [DataMember]
        public CostScheduleItemType ItemType { get; set; }

        /// <summary>
        /// Identifies Mode of Line - Calculated by Summing / Basic (manual entry) / Extended Formula /or / Associated with a cost estimate
        /// </summary>
        [ProtoMember(122)]
        [DataMember]
        public CostScheduleItemMode Mode { get; set; }

        /// <summary>
        /// Id of Parent Line (Internal Id)
        /// </summary>
        [ProtoMember(123)]
        [DataMember]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Effective Id of Parent Line (independent of rollup) - (Internal Id)
        /// </summary>
        [ProtoMember(124)]
        [DataMember]
        public Guid EffectiveParentId { get; set; }

        /// <summary>
        /// Stored Formula
        /// </summary>
        [ProtoMember(125)]
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// Fully expanded formula (for extended Formula Mode)
        /// </summary>
        [ProtoMember(126)]
        [DataMember]
        public string ExpandedFormula { get; set; }

        /// <summary>
        /// Populated Only if there is an error processing the formula
        /// </summary>
        [ProtoMember(127)]
        [DataMember]
        public string FormulaError { get; set; }

        /// <summary>
        /// Associated Messages and Warning
        /// </summary>
        [ProtoMember(128, OverwriteList = true)]
        [DataMember]
        public List<ProjectMessageDto> Messages { get; set; } = new List<ProjectMessageDto>();

        ///  <summary>
        ///  Associated Summary Data from a linked costing estimate (to calculate/update this lines new estimated quantities / Rates / Totals etc)
        ///  Populated when a spreadsheet line is linked to a Cost Estimate
        ///  </summary>
        [ProtoMember(129)]
        [DataMember]
        public CostEstimateSummaryDto CostEstimateSummary { get; set; }

        /// <summary>
        /// Signifies that underlying Estimate Fields (Estimated Quantity / Rate / Total) are not editable
        /// </summary>
        [ProtoMember(130)]
        [DataMember]
        public bool AreEstimateFieldsReadOnly { get; set; }

        /// <summary>
        /// Flag indicating whether quantity line field should be readonly
        /// </summary>
        [ProtoMember(131)]
        [DataMember]
        public bool IsQuantityReadOnly { get; set; }

        /// <summary>
        /// Flag indicating whether Estimated Quantity line field should be readonly
        /// </summary>
        [ProtoMember(132)]
        [DataMember]
        public bool IsEstimatedQuantityReadOnly { get; set; }

        /// <summary>
        /// Flag indicating whether the Duration line field should be readonly
        /// </summary>
        [ProtoMember(133)]
        [DataMember]
        public bool IsDurationReadOnly { get; set; }

        /// <summary>
        /// Flag indicating whether the Formula line field should be readonly
        /// </summary>
        [ProtoMember(134)]
        [DataMember]
        public bool IsFormulaReadOnly { get; set; }

        /// <summary>
        /// Flag indicating whether the line is using a summation formula (i.e. of another line)
        /// </summary>
        [ProtoMember(135)]
        [DataMember]
        public bool IsSummationFormula { get; set; }

        /// <summary>
        /// Flag Indicating whether this item can be included in Overhead Prorata Allocation
        /// </summary>
        [ProtoMember(136)]
        [DataMember]
        public bool IsEligibleForProrata { get; set; }

        /// <summary>
        /// Weighting Basis for Allocation of Overheads
        /// </summary>
        [ProtoMember(137)]
        [DataMember]
        public CostScheduleItemWeighting ItemWeighting { get; set; }

        /// <summary>
        /// Percentage of overhead costs allocated on this line
        /// </summary>
        [ProtoMember(138)]
        [DataMember]
        public decimal? TotalPercentageAllocated { get; set; }

        /// <summary>
        /// Allocation to Direct Cost Schedules (OVERHEAD DIRECT Line Only)
        /// </summary>
        [ProtoMember(139, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal?> DirectCostScheduleAllocations { get; set; } =
            new Dictionary<Guid, decimal?>();

        /// <summary>
        /// Dictionary (keyed on Id of User Column) of UserColumnValue
        /// </summary>
        [ProtoMember(140, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, string> UserColumnValues { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Anticipated Unit Rate (For Reporting on Income Sheets - Boqs)
        /// </summary>
        [ProtoMember(141)]
        [DataMember]
        public decimal? AnticipatedRate { get; set; }

        /// <summary>
        /// Anticipated Line Total (For Reporting on Income Sheets - Boqs)
        /// </summary>
        [ProtoMember(142)]
        [DataMember]
        public decimal? AnticipatedTotal { get; set; }

        /// <summary>
        /// Highlight Colour
        /// </summary>
        [ProtoMember(143)]
        [DataMember]
        public SerializableColor Highlight { get; set; }

        /// <summary>
        /// Signifies whether line should be formatted with an underline
        /// </summary>
        [ProtoMember(144)]
        [DataMember]
        public bool Underline { get; set; }

        /// <summary>
        /// Signifies whether line should be formatted with italics
        /// </summary>
        [ProtoMember(145)]
        [DataMember]
        public bool Italics { get; set; }

        /// <summary>
        /// Signifies whether line should be formatted with bold typeface
        /// </summary>
        [ProtoMember(146)]
        [DataMember]
        public bool Bold { get; set; }

        /// <summary>
        /// Signifies whether line should have a page break inserted before it
        /// </summary>
        [ProtoMember(147)]
        [DataMember]
        public bool HasPreceedingPageBreak { get; set; }

        /// <summary>
        /// Signifies the explicit item number references when building Item Formulas
        /// </summary>
        [ProtoMember(148, OverwriteList = true)]
        [DataMember]
        public List<Range<int>> FormulaItemNumberReferences { get; set; } = new List<Range<int>>();

        /// <summary>
        /// Line Linked to Parent Quote Line (Analysed Cost) Or Is Quote Line (Summary)
        /// </summary>
        [ProtoMember(149)]
        [DataMember]
        public bool IsQuoted { get; set; }

        /// <summary>
        /// Nature of Margin Applied (from Markup on Direct Cost Schedule - Overheads Allocation)
        /// </summary>
        [ProtoMember(150)]
        [DataMember]
        public ApplyMarginToItemType ApplyMarginToType { get; set; }

        /// <summary>
        /// Method of calculating margin (i.e. added to rate; added to total; added as a percentage etc)
        /// </summary>
        [ProtoMember(151)]
        [DataMember]
        public MarginType MarginType { get; set; }

        /// <summary>
        /// Value of margin
        /// </summary>
        [ProtoMember(152)]
        [DataMember]
        public decimal MarginValue { get; set; }

        /// <summary>
        /// Duration used for overhead allocation (e.g. hours / days etc)
        /// </summary>
        [ProtoMember(153)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        /// <summary>
        /// Duration Used for Overhead allocation (length determined by Duration Type)
        /// </summary>
        [ProtoMember(154)]
        [DataMember]
        public decimal? Duration { get; set; }

        /// <summary>
        /// Named Variables contained within this item's formula 
        /// </summary>
        [ProtoMember(155, OverwriteList = true)] [DataMember] public Dictionary<string, ReferencedDefineDto> ReferenceDefines { get; set; } = new Dictionary<string, ReferencedDefineDto>();

        /// <summary>
        /// Identifies all linked spreadsheet note item ids 
        /// </summary>
        [ProtoMember(156, OverwriteList = true)]
        [DataMember]
        public List<Guid> LinkedItemNoteIds { get; set; } = new List<Guid>();


        /// <summary>
        /// Identifies when the line Item is effectively excluded (inheriting excluded flag from parents)
        /// </summary>
        [ProtoMember(157)]
        [DataMember]
        public bool IsEffectivelyExcluded { get; set; }
    }

    
    /// <summary>
    /// Summary of a linked cost estimate. The calculation mode and what the estimate represents
    /// govern how its line summaries feed this line's quantities, rates and totals.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CostEstimateSummaryDto
    {
        [ProtoMember(1)]
        [DataMember]
        public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public EstimateRepresents CostEstimateRepresents { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public List<CostEstimateLineSummaryDto> CostEstimateLineSummaries { get; set; } = new List<CostEstimateLineSummaryDto>();
    }

    /// <summary>
    /// ProtoInclude tag 1 selects the spread group subtype. It cannot clash with members here (1001
    /// to 1006) because tags are scoped per type in protobuf-net.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(1, typeof(DirectCostScheduleItemWithSpreadGroupDto))]
    public class DirectCostScheduleItemDto : CostScheduleItemDto
    {
        /// <summary>
        /// Core Identifier that enables Item 'Matching'
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
        
        /// <summary>
        /// Defined provisional value to include in resource-sum-based estimate calculations
        /// </summary>
        [ProtoMember(1002)]
        [DataMember]
        public decimal? ProvisionalSum { get; set; }

        /// <summary>
        /// Is ProvisionalSum related to Direct Line / Is it a Summation Line (i.e. on the back of other values)
        /// </summary>
        [ProtoMember(1003)]
        [DataMember]
        public bool IsProvisionalLine { get; set; }

        /// <summary>
        /// Is ProvisionalSum readonly at target cost sheet level
        /// </summary>
        [ProtoMember(1004)]
        [DataMember]
        public bool IsProvisionalSumReadOnly { get; set; }

        /// <summary>
        /// Signifies whether this line should be hidden from income sheets
        /// </summary>
        [ProtoMember(1005)]
        [DataMember]
        public bool IsHidden { get; set; }
        
        /// <summary>
        /// Optional Text to be displayed when line has 0 sell rate when
        /// Adjusting All Resources for Margin 
        /// </summary>
        [ProtoMember(1006)]
        [DataMember]
        public string ZeroSellText { get; set; }
    }
    
    /// <summary>
    /// Member 1 is scoped to this subtype, so it does not clash with tag 1 used for the
    /// ProtoInclude on the parent.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleItemWithSpreadGroupDto : DirectCostScheduleItemDto
    {
        /// <summary>
        /// Null means the line belongs to no spread group.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid? SpreadGroupId { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemDto : CostScheduleItemDto
    {
    }
}
