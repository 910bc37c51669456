/*
 * Export record of one attribute value on a matrix item; the attribute is named by a string rather
 * than held by reference.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MatrixItemAttribute", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixItemAttributeExportModel
    {
        [DataMember]
        public string MatrixAttributeName { get; set; }

        [DataMember]
        public decimal Value { get; set; }
    }
}
