/*
 * Describes one risk or opportunity line: its number, a comment, amounts split into labour,
 * material, plant, subcontract and other, and a likelihood, serialized as RiskAndOpportunity.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "RiskAndOpportunity", Namespace = "http://vendor.example/ExpertEstimation")]
    public class RiskAndOpportunityExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public decimal Labour { get; set; }

        [DataMember]
        public decimal Material { get; set; }

        [DataMember]
        public decimal Plant { get; set; }

        [DataMember]
        public decimal Subcontract { get; set; }

        [DataMember]
        public decimal Other { get; set; }

        /// <summary>
        /// Stored as given; nothing here limits it to a range or applies it to the amounts.
        /// </summary>
        [DataMember]
        public decimal PercentageLikely { get; set; }
    }
}
