/*
 * Carries item notes for export: each note keeps its id, title, content, priority and who created
 * and last changed it, and ItemNotesExportModel groups them in an array. Created and Modified use
 * DateTimeOffset, so the offset travels with the time; Modified is nullable while Created is not.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ItemNote", Namespace = Constants.EXPORT_NAMESPACE)]
    public class ItemNoteExportModel
    {
        [DataMember]
        public Guid Id { get; set; }
        
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public DateTimeOffset Created { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTimeOffset? Modified { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }
    }

    [DataContract(Name = "ItemNotes", Namespace = Constants.EXPORT_NAMESPACE)]
    public class ItemNotesExportModel
    {
        [DataMember]
        public ItemNoteExportModel[] Notes { get; set; }
    }
}
