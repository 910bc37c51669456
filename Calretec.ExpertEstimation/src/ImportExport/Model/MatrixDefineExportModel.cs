/*
 * Export record for a named numeric define inside a matrix, holding a decimal value, a description
 * and an optional sort position where null means unset.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MatrixDefine", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixDefineExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public int? SortOrder { get; set; }
    }
}
