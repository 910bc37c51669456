/*
 * Describes one project attachment: its id, name, comment and MIME type, plus a list of
 * SpreadsheetDefineDto entries, each a name paired with a decimal value.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query
{
    [DataContract]
    [ProtoContract]
    public class ProjectAttachmentDto : EntityDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid AttachmentId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Comment { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string MimeType { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initial empty list instead of appending
        /// decoded entries to it.
        /// </summary>
        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public List<SpreadsheetDefineDto> NamedCells { get; set; } = new List<SpreadsheetDefineDto>();
    }
}
