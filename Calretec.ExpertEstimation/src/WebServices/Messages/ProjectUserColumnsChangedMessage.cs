/*
 * Sends a project's user column definitions after a change, converting each IUserColumn into a
 * ProjectUserColumnDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectUserColumnsChangedMessage : ProjectScopedMessage
    {
        public ProjectUserColumnsChangedMessage() : base(Guid.Empty) { }

        public ProjectUserColumnsChangedMessage(Guid projectId, IUserColumn[] columns) : base(projectId)
        {
            // Builds one DTO per column, in array order; a null array throws ArgumentNullException
            // from Select.
            this.Columns = columns.Select(i => new ProjectUserColumnDto(i)).ToList();
        }

        /// <summary>
        /// OverwriteList keeps protobuf-net from appending decoded columns to the initialized empty
        /// list.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectUserColumnDto> Columns { get; private set; } = new List<ProjectUserColumnDto>();
    }
}
