/*
 * Contracts for a quotation comparison: a name, a description, a lock id, an array of quoters and
 * an array of quotation resources. Each quoter carries its own array of quote lines and an
 * independent cost estimate. No object reference joins the arrays. Quote lines carry
 * QuotationResourceId and QuoterId Guids, and each quotation resource carries its own Id and a
 * ResourceId. These Guids are the only links between the separate arrays, so they must stay
 * consistent on export and import.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "QuotationComparison")]
    public class QuotationComparisonExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public System.Guid ResourceLockId { get; set; }

        [DataMember]
        public QuoterExportModel[] Quoters { get; set; }

        [DataMember]
        public QuotationResourceExportModel[] Resources { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "QuotationResource")]
    public class QuotationResourceExportModel
    {
        /// <summary>
        /// This Id is the value that QuoteLineExportModel.QuotationResourceId holds, while
        /// ResourceId is a separate Guid.
        /// </summary>
        [DataMember]
        public System.Guid Id { get; set; }

        [DataMember]
        public System.Guid ResourceId { get; set; }

        /// <summary>
        /// QuotedQuantity is nullable, so a resource can be listed with no quantity. LineNumber is
        /// a plain int and is 0 when never set.
        /// </summary>
        [DataMember]
        public decimal? QuotedQuantity { get; set; }

        [DataMember]
        public int LineNumber { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "Quoter")]
    public class QuoterExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public decimal QuoterFactor { get; set; }

        [DataMember]
        public bool SelectedQuote { get; set; }

        [DataMember]
        public bool SelectedQuoteConfirmed { get; set; }

        [DataMember]
        public QuoteLineExportModel[] QuoteLines { get; set; }

        /// <summary>
        /// This uses the same CostEstimateExportModel type as ResourceExportModel.CostEstimate, but
        /// nothing here creates it, so it is null until assigned.
        /// </summary>
        [DataMember]
        public CostEstimateExportModel IndependentCostEstimate { get; set; }

        [DataMember]
        public bool AutomaticProportioning { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "QuoteLine")]
    public class QuoteLineExportModel
    {
        [DataMember]
        public System.Guid QuotationResourceId { get; set; }

        [DataMember]
        public decimal QuotersRate { get; set; }

        [DataMember]
        public string CurrencyCode { get; set; }

        [DataMember]
        public decimal Factor { get; set; }

        [DataMember]
        public decimal TaxImpost { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public decimal PercentageAllocated { get; set; }

        [DataMember]
        public System.Guid QuoterId { get; set; }

        [DataMember]
        public decimal QuantityFactor { get; set; }

        /// <summary>
        /// The three Original fields are nullable, so a quote line can export without any original
        /// rate adjustment, supplier or resource state.
        /// </summary>
        [DataMember]
        public decimal? OriginalRateAdjustment { get; set; }

        [DataMember]
        public string OriginalSupplier { get; set; }

        [DataMember]
        public Enums.ResourceState? OriginalResourceState { get; set; }
    }
}
