/*
 * Legacy data contract for the quote list that the version 81 migration turns into quoters.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quotation comparison details export model.
    /// </summary>
    [DataContract(Name = "QuotationComparisonDetails", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuotationComparisonDetailsLegacyExportModel
    {
        /// <summary>
        /// A deserialized object that lacks this element holds null here, not the empty array.
        /// </summary>
        [DataMember]
        public QuoteExportLegacyModel[] Quotes { get; set; } = Array.Empty<QuoteExportLegacyModel>();
    }
}
