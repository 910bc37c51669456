/*
 * Legacy wrapper for the quoter entries that are searched by name during the version 81 migration.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quoters list export model.
    /// </summary>
    [DataContract(Name = "QuotationComparisonQuoters", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class QuotationComparisonQuotersListLegacyExportModel
    {
        /// <summary>
        /// May still be null after deserialization, which the migration's ?. lookup allows for.
        /// </summary>
        [DataMember]
        public QuotationComparisonQuoterLegacyExportModel[] Quoters { get; set; } = Array.Empty<QuotationComparisonQuoterLegacyExportModel>();
    }
}
