/*
 * Legacy resource row of a quotation comparison, turned into a resource export model with a new
 * Guid.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quotation comparison resource export model.
    /// </summary>
    [DataContract(Name = "QuotationComparisonResource", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuotationComparisonResourceLegacyExportModel
    {
        /// <summary>
        /// Must equal the Name of a QuotationComparisonLegacyExportModel for this row to be carried
        /// over.
        /// </summary>
        [DataMember]
        public string QuoteComparisonName { get; set; }

        /// <summary>
        /// Quote lines are matched to the resource on this value.
        /// </summary>
        [DataMember]
        public Guid ResourceId { get; set; }
        [DataMember]
        public decimal? QuotedQuantity { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
    }
}
