using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    /// <summary>
    /// Substitutes a new spreadsheet only on the listed elements instead of everything using an old
    /// spreadsheet.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class SubstituteSpreadsheetsForSpecificElementsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid NewSpreadsheetId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string NewSpreadsheetName { get; set; }

        /// <summary>
        /// A collection of project locks that corresponds to the project being substituted. Of note, this will not include locks for unrelated estimates, like quoters, or subcontractors 
        /// </summary>
        /// <remarks>This is here to state that should there be a lock set on the project holding this spreadsheet, DO NOT save any adjustments made during substitution, as the user would later be unable to save.</remarks>
        [ProtoMember(3)]
        [DataMember]
        public List<Dtos.Locks.LockDto> ProjectLocks { get; set; } = new List<Locks.LockDto>();

        /// <summary>
        /// Each list below holds one element type. The element's Success flag records whether
        /// substitution worked for that element. Lists start empty, so an untouched category is
        /// sent as empty and never as null.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public List<GlobalDefineElement> GlobalDefineElements { get; set; } = new List<GlobalDefineElement>();

        [ProtoMember(5)]
        [DataMember]
        public List<BaseResourceBaseRateElement> BaseResourceBaseRateElements { get; set; } = new List<BaseResourceBaseRateElement>();

        [ProtoMember(6)]
        [DataMember]
        public List<BaseResourceSellRateElement> BaseResourceSellRateElements { get; set; } = new List<BaseResourceSellRateElement>();

        [ProtoMember(7)]
        [DataMember]
        public List<GroupResourceElement> GroupResourceElements { get; set; } = new List<GroupResourceElement>();

        [ProtoMember(8)]
        [DataMember]
        public List<DirectCostItemElement> DirectCostItemElements { get; set; } = new List<DirectCostItemElement>();

        /// <summary>
        /// Overhead items get their own list apart from direct items because their totals also flow
        /// to estimate totals.
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public List<OverheadCostItemElement> OverheadCostItemElements { get; set; } = new List<OverheadCostItemElement>();

        [ProtoMember(10)]
        [DataMember]
        public List<QuotationComparisonCostEstimateElement> QuotationComparisonCostEstimateElements { get; set; } = new List<QuotationComparisonCostEstimateElement>();

        [ProtoMember(11)]
        [DataMember]
        public List<SubcontractorItemCostEstimateElement> SubcontractorItemCostEstimateElements { get; set; } = new List<SubcontractorItemCostEstimateElement>();

        [ProtoMember(12)]
        [DataMember]
        public List<SubcontractorIndependentCostEstimateElement> SubcontractorIndependentCostEstimateElements { get; set; } = new List<SubcontractorIndependentCostEstimateElement>();

        [ProtoMember(13)]
        [DataMember]
        public List<MatrixItemTemplateElement> MatrixItemTemplateElements { get; set; } = new List<MatrixItemTemplateElement>();

        /// <summary>
        /// Tag 14 is the highest here; new element lists should take the next free tag.
        /// </summary>
        [ProtoMember(14)]
        [DataMember]
        public List<ResourceCalculationSheetElement> ResourceCalculationSheetElements { get; set; } = new List<ResourceCalculationSheetElement>();
    }
}
