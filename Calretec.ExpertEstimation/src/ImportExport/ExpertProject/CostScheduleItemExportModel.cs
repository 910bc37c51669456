/*
 * Exports one cost schedule item, which the project model uses for both direct and overhead items.
 * Each item carries its numbering, a parent link, its quantities and tender rate, cost totals
 * split by category, and a nested cost estimate. It also carries resource usage, code allocations,
 * spreads, duration, formatting and dated progress. The nested arrays reuse the smaller export
 * types, so one item serializes as a single tree.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "Item")]
    public class CostScheduleItemExportModel
    {
        /// <summary>
        /// This property has no DataMember attribute, so the data-contract serializer skips it: the
        /// value is never written and is not restored on reading.
        /// </summary>
        public Guid Id { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string ItemNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int ItemType { get; set; }

        /// <summary>
        /// This is a plain int, so an item without a parent cannot carry null here; the value used
        /// for that case is up to the code that fills the model.
        /// </summary>
        [DataMember]
        public int ParentLineNumber { get; set; }

        [DataMember]
        public bool IsParent { get; set; }

        /// <summary>
        /// Both quantities are nullable, so an item can export a measured quantity, an estimated
        /// one, both or neither.
        /// </summary>
        [DataMember]
        public decimal? ItemQuantity { get; set; }

        [DataMember]
        public decimal? ItemEstimatedQuantity { get; set; }

        [DataMember]
        public string ItemUnit { get; set; }

        [DataMember]
        public decimal? TenderRate { get; set; }

        [DataMember]
        public CodeAllocationRatesExportModel[] CodeAllocationsRates { get; set; }

        [DataMember]
        public decimal? CostTotalLabour { get; set; }

        [DataMember]
        public decimal? CostTotalMaterial { get; set; }

        [DataMember]
        public decimal? CostTotalPlant { get; set; }

        [DataMember]
        public decimal? CostTotalSubcontract { get; set; }

        [DataMember]
        public decimal? ProvisionalSumTotal { get; set; }

        [DataMember]
        public string Resource { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }
        
        [DataMember]
        public ResourceUsageExportModel[] ResourceUsage { get; set; }

        [DataMember]
        public CodeResourceUsageExportModel[] ResourceCodeRates { get; set; }        

        [DataMember]
        public decimal? MarginSpread { get; set; }

        [DataMember]
        public decimal? MarkupSpread { get; set; }

        [DataMember]
        public CodeAllocationPercentageExportModel[] CodeAllocations { get; set; }
                
        [DataMember]
        public decimal? ItemDuration { get; set; }

        [DataMember]
        public string ItemDurationType { get; set; }

        [DataMember]
        public bool IsBold { get; set; }

        [DataMember]
        public bool IsUnderlined { get; set; }

        [DataMember]
        public bool IsItalic { get; set; }

        [DataMember]
        public bool IsHighlighted { get; set; }

        [DataMember]
        public string HighlightColour { get; set; }

        [DataMember]
        public bool RepresentsTotal { get; set; }

        [DataMember]
        public SpreadAllocation[] SpreadAllocations { get; set; }

        /// <summary>
        /// The progress entries keep their dates as text, as the cash-flow model does.
        /// </summary>
        [DataMember]
        public ItemProgressPerDate[] ItemProgress { get; set; }
    }
}
