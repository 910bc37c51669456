/*
 * Holds a project's user columns in a list that starts empty and is replaced, not appended to,
 * when protobuf-net reads it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectUserColumnsPropertiesDto
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectUserColumnDto> ProjectUserColumns { get; set; } = new List<ProjectUserColumnDto>();
    }
}
