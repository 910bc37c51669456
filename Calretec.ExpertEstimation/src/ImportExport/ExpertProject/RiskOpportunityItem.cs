/*
 * Exports one risk or opportunity line with a number, a comment, nullable per-category amounts and
 * a nullable likelihood percentage; null lets any part stay unset instead of reading as zero.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "RiskOpportunityItem")]
    public class RiskOpportunityItem
    {
        [DataMember]
        public int ROLineNumber { get; set; }

        [DataMember]
        public string ROComment { get; set; }

        [DataMember]
        public decimal? ROLabour { get; set; }

        [DataMember]
        public decimal? ROMaterial { get; set; }

        [DataMember]
        public decimal? ROPlant { get; set; }

        [DataMember]
        public decimal? ROSubcontract { get; set; }

        [DataMember]
        public decimal? ROPercentLikely { get; set; }
    }
}
