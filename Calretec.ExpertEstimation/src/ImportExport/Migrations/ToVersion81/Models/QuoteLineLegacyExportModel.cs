/*
 * Legacy quote line, copied into a QuoteLineExportModel linked to the new resource id.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quote line export model.
    /// </summary>
    [DataContract(Name = "QuoteLine", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuoteLineLegacyExportModel
    {
        /// <summary>
        /// Looked up among the quotation's resources; if there is no match, the migration throws.
        /// </summary>
        [DataMember]
        public Guid ResourceId { get; set; }
        [DataMember]
        public decimal QuotersRate { get; set; }
        [DataMember]
        public decimal Factor { get; set; }
        /// <summary>
        /// Held as a percentage, for example 10, which the migration divides by 100 to give 0.10.
        /// </summary>
        [DataMember]
        public decimal TaxImpost { get; set; }
        /// <summary>
        /// Also a percentage, so 50 becomes 0.5.
        /// </summary>
        [DataMember]
        public decimal PercentageAllocated { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public string OriginalSupplier { get; set; }
        [DataMember]
        public decimal OriginalRateAdjustment { get; set; }
        [DataMember]
        public ResourceState OriginalState { get; set; }
        /// <summary>
        /// A null value becomes a QuantityFactor of 1.
        /// </summary>
        [DataMember]
        public decimal? QuoteFactor { get; set; }
        /// <summary>
        /// Copied unchanged into the new quote line.
        /// </summary>
        [DataMember]
        public Guid QuoterId { get; set; }
    }
}
