/*
 * Maps a project source between its DTO and a two-field protobuf contract (id and name) through
 * implicit conversions that turn null into null in both directions.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class ProjectSourceSurrogate
    {
        /// <summary>
        /// Field numbers 1 and 2 fix the wire layout, so changing them stops stored data reading
        /// back.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        public string ProjectName { get; set; }

        public static implicit operator ProjectSourceSurrogate(ExpertEstimation.Dtos.ProjectManagement.ProjectSource value)
        {
            return value == null ? null : new ProjectSourceSurrogate
            {
                ProjectId = value.ProjectId,
                ProjectName = value.ProjectName,
            };
        }

        public static implicit operator ExpertEstimation.Dtos.ProjectManagement.ProjectSource(ProjectSourceSurrogate value)
        {
            return value == null ? null : new ExpertEstimation.Dtos.ProjectManagement.ProjectSource(value.ProjectId, value.ProjectName);
        }
    }
}
