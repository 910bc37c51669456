/*
 * Legacy quoter entry, found by matching Name against each quote's QuoterName; Notes and
 * QuoterFactor are copied. Its contract namespace differs from most other legacy models, so only
 * quoter elements in that namespace are read.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion81.Models
{
    /// <summary>
    /// Legacy quoter export model.
    /// </summary>
    [DataContract(Name = "QuotationComparisonQuoterExportModel", Namespace = "http://schemas.datacontract.org/2004/07/Calretec.ExpertEstimation.ImportExport.Model")]
    public class QuotationComparisonQuoterLegacyExportModel
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public decimal QuoterFactor { get; set; }
        [DataMember]
        public Guid Id { get; set; }
    }
}
