/*
 * Announces a spread group added to a project. It carries the group's DTO under protobuf tag 1,
 * alongside the project id passed to the base.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SpreadGroupAddedMessage : ProjectScopedMessage
    {
        public SpreadGroupAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Stores the given DTO reference as it is; a null DTO is accepted.
        /// </summary>
        public SpreadGroupAddedMessage(Guid projectId, SpreadGroupDto spreadGroupDto) : base(projectId)
        {
            SpreadGroupDto = spreadGroupDto;
        }

        [DataMember]
        [ProtoMember(1)]
        public SpreadGroupDto SpreadGroupDto { get; set; }
    }
}
