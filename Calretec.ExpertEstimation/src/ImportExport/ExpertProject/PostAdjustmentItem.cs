/*
 * Exports one post-adjustment line as a line number, a comment and one optional value; unlike
 * pre-adjustments, it has no category split.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.ExpertProject
{
    [DataContract(Name = "PostAdjustmentItem")]
    public class PostAdjustmentItem
    {
        [DataMember]
        public int PostAdjLineNumber { get; set; }

        [DataMember]
        public string PostAdjComment { get; set; }

        [DataMember]
        public decimal? PostAdjValue { get; set; }
    }
}
