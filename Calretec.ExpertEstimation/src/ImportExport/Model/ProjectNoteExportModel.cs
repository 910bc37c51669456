/*
 * Export record holding a project note as raw bytes, with no encoding or format applied here.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectNote", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectNoteExportModel
    {
        [DataMember]
        public byte[] Content { get; set; }
    }
}
