/*
 * Carries margin settings as a serializable data contract: project margins, a provisional-sums
 * percentage, a fixed margin, and pre-margin, post-margin and risk-and-opportunity lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// The explicit contract name and namespace set the serialized element identity, independent of
    /// the class name.
    /// </summary>
    [DataContract(Name = "Margin",
        Namespace = "http://estimating.example/ExpertEstimation")]
    public class MarginExportModel
    {
        public MarginExportModel()
        {
            // Starting each collection empty lets new instances be filled without null checks;
            // deserialization skips this constructor, so absent members may stay null.
            PostmarginAdjustments = new List<PostmarginAdjustmentExportModel>();
            RiskAndOpportunities = new List<RiskAndOpportunityExportModel>();
            PremarginAdjustments = new List<PremarginAdjustmentExportModel>();
            ProjectMargins = new List<ProjectMarginExportModel>();
        }

        [DataMember]
        public ICollection<ProjectMarginExportModel> ProjectMargins { get; set; }

        [DataMember]
        public decimal ProvisionalSumsMarginPercentage { get; set; }

        [DataMember]
        public decimal FixedMargin { get; set; }

        [DataMember]
        public ICollection<PostmarginAdjustmentExportModel> PostmarginAdjustments { get; set; }
        
        [DataMember]
        public ICollection<RiskAndOpportunityExportModel> RiskAndOpportunities { get; set; }
        
        [DataMember]
        public ICollection<PremarginAdjustmentExportModel> PremarginAdjustments { get; set; }
    }
}
