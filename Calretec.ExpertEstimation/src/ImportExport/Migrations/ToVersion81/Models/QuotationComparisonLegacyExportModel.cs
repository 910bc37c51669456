/*
 * Legacy quotation comparison read from one child of QuotationComparisons; Name and Description
 * are copied, and quoters are built from the other two members.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quotation comparison export model.
    /// </summary>
    [DataContract(Name = "QuotationComparison", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuotationComparisonLegacyExportModel 
    {
        /// <summary>
        /// Resources join to this value through their QuoteComparisonName.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public QuotationComparisonQuotersListLegacyExportModel QuotersList { get; set; }
        [DataMember]
        public QuotationComparisonDetailsLegacyExportModel QuotationComparisonDetails { get; set; }
    }
}
