/*
 * Reports comment changes on unit-per-unit entries in a project, carrying one DTO per resource id.
 * The dictionary is filled after construction.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitPerUnitCommentChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// One entry per resource id; the DTO is presumably where the new comment is found. It
        /// starts empty and is replaced on deserialization.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UnitPerUnitDto> UnitPerUnitByResourceId { get; set; } = new Dictionary<Guid, UnitPerUnitDto>();

        public ResourceUnitPerUnitCommentChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Sets only the project id and leaves the dictionary empty.
        /// </summary>
        public ResourceUnitPerUnitCommentChangedMessage(Guid projectId)
            : base(projectId)
        {
        }
    }
}
