/*
 * Export record for a pre-margin adjustment line, holding a line number, a comment and five
 * decimal amounts, one each for labour, material, plant, subcontract and other.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "PremarginAdjustment", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class PremarginAdjustmentExportModel
    {
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// No total is stored, so any total of the five columns has to be summed by whoever reads
        /// the record.
        /// </summary>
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
    }
}
