/*
 * Top-level export record for one matrix, holding identity, descriptive text, a unit and a default
 * quantity. Arrays of defines, attributes, cost estimate templates and items are nested beneath
 * it.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "Matrix", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixExportModel
    {
        public MatrixExportModel()
        {
            // Items, Defines and Attributes start as zero-length arrays, so code building an
            // export can enumerate them without null checks; MatrixCostEstimateTemplates is not
            // set here and stays null until assigned.
            Items = Enumerable.Empty<MatrixItemExportModel>().ToArray();
            Defines = Enumerable.Empty<MatrixDefineExportModel>().ToArray();
            Attributes = Enumerable.Empty<MatrixAttributeExportModel>().ToArray();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public decimal DefaultQuantity { get; set; }

        [DataMember]
        public MatrixDefineExportModel[] Defines { get; set; }

        [DataMember]
        public MatrixAttributeExportModel[] Attributes { get; set; }

        [DataMember]
        public MatrixCostEstimateTemplateExportModel[] MatrixCostEstimateTemplates { get; set; }

        [DataMember]
        public MatrixItemExportModel[] Items { get; set; }
    }
}
