/*
 * Export record for one matrix item that names its matrix and cost estimate template by string. It
 * holds two integer coordinates, attribute values, a quantity and a nested cost estimate.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MatrixItem", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixItemExportModel
    {
        [DataMember]
        public string MatrixName { get; set; }

        [DataMember]
        public string MatrixItemName { get; set; }

        [DataMember]
        public int Vertical { get; set; }

        [DataMember]
        public int Horizontal { get; set; }

        [DataMember]
        public string CostEstimateTemplateName { get; set; }

        [DataMember]
        public MatrixItemAttributeExportModel[] Attributes { get; set; }

        /// <summary>
        /// Null keeps a missing cycle time distinct from a cycle time of zero.
        /// </summary>
        [DataMember]
        public decimal? CycleTime { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
