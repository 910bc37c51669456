/*
 * Legacy quote from one quoter; each becomes a QuoterExportModel with its flags, cost estimate and
 * lines copied.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quote export model.
    /// </summary>
    [DataContract(Name = "QuotationComparisonQuote", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuoteExportLegacyModel
    {
        /// <summary>
        /// Must name an entry in the comparison's QuotersList, or the migration throws
        /// ExpertEstimationException.
        /// </summary>
        [DataMember]
        public string QuoterName { get; set; }
        [DataMember]
        public bool SelectedQuote { get; set; }
        [DataMember]
        public bool SelectedQuoteConfirmed { get; set; }
        /// <summary>
        /// Copied into IndependentCostEstimate.
        /// </summary>
        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }
        [DataMember]
        public bool AutomaticProportioning { get; set; }
        /// <summary>
        /// Every line must reference a resource of the same quotation.
        /// </summary>
        [DataMember]
        public QuoteLineLegacyExportModel[] QuoteLines { get; set; } = Array.Empty<QuoteLineLegacyExportModel>();
    }
}
