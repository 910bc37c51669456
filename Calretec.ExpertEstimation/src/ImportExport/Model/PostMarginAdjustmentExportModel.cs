/*
 * Export record for a post-margin adjustment line, holding a line number, a description and a
 * single decimal amount, unlike the pre-margin form, which splits its value across five cost
 * columns.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "PostmarginAdjustment", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class PostmarginAdjustmentExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}
