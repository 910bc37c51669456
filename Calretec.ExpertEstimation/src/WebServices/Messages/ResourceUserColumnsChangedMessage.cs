/*
 * Sends resource user column definitions for a project, converting each IUserColumn into a
 * ResourceUserColumnDto.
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
    public sealed class ResourceUserColumnsChangedMessage : ProjectScopedMessage
    {
        public ResourceUserColumnsChangedMessage() : base(Guid.Empty) { }

        public ResourceUserColumnsChangedMessage(Guid projectId, IUserColumn[] columns) : base(projectId)
        {
            // Keeps the input order, one DTO per column; passing a null array throws
            // ArgumentNullException from Select.
            this.Columns = columns.Select(i => new ResourceUserColumnDto(i)).ToList();
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace, not extend, the initialized empty list; the
        /// private setter still lets both serializers fill it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ResourceUserColumnDto> Columns { get; private set; } = new List<ResourceUserColumnDto>();
    }
}
