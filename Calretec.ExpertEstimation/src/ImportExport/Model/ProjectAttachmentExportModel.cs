/*
 * Export record for a file attached to a project, holding two identifiers, a comment, the file
 * name, the MIME type and the raw bytes. It also carries named cell defines and a flag for
 * importing only numeric named cells.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectAttachment", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectAttachmentExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid AttachmentId { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Maps names to decimal values; it has no default, so it is null unless assigned.
        /// </summary>
        [DataMember]
        public Dictionary<string,decimal> NamedCellDefines { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string MimeType { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public bool ImportNumericNamedCellsOnly { get; set; }
    }
}
