/*
 * Export record that pairs a matrix with a named cost estimate template, carrying an identifier, a
 * name, a quantity and the nested cost estimate the template holds.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MatrixCostEstimateTemplate", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixCostEstimateTemplateExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }
    }
}
