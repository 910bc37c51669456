/*
 * Groups define changes into three lists, Added, Removed and Updated, each holding name/value
 * pairs. Every list starts empty and uses OverwriteList, so protobuf-net replaces it on decode,
 * and a list absent from the data stays empty.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectAttachments
{
    [DataContract]
    [ProtoContract]
    public class SpreadsheetDefineUpdateDto
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<SpreadsheetDefineDto> Added { get; set; } = new List<SpreadsheetDefineDto>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<SpreadsheetDefineDto> Removed { get; set; } = new List<SpreadsheetDefineDto>();

        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<SpreadsheetDefineDto> Updated { get; set; } = new List<SpreadsheetDefineDto>();
    }
}
