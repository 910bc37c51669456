/*
 * Reports unit-per-unit entries removed from resources of a project. Each resource id maps to a
 * RemovedUnitPerUnitDto, and the dictionary is filled after construction.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitPerUnitRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// ProtoMemberAttribute is the same attribute as ProtoMember under its full name. Values
        /// use the removal DTO type rather than UnitPerUnitDto.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMemberAttribute(1, OverwriteList = true)]
        public Dictionary<Guid, RemovedUnitPerUnitDto> RemovedUnitPerUnitByResourceId { get; set; }
            = new Dictionary<Guid, RemovedUnitPerUnitDto>();

        public ResourceUnitPerUnitRemovedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Sets the project id only; RemovedUnitPerUnitByResourceId starts empty.
        /// </summary>
        public ResourceUnitPerUnitRemovedMessage(Guid projectId)
            : base(projectId)
        { }

    }
}
