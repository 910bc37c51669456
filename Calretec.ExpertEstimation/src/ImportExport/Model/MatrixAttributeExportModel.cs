/*
 * Describes one named attribute of a matrix for export, with its attribute type taken from the
 * shared enum and an optional sort position.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "MatrixAttribute", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class MatrixAttributeExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public MatrixAttributeType AttributeType { get; set; }

        /// <summary>
        /// Null means no sort order was stored.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
    }
}
