/*
 * Reports multiplier changes on unit-per-unit entries in a project, as one UnitPerUnitDto per
 * resource id. The caller fills the dictionary after constructing the message with the project id.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitPerUnitMultiplierChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Keyed by resource id, so two changes for the same resource in one message cannot
        /// coexist. OverwriteList replaces the default on deserialization.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UnitPerUnitDto> UnitPerUnitByResourceId { get; set; } = new Dictionary<Guid, UnitPerUnitDto>();

        public ResourceUnitPerUnitMultiplierChangedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Leaves the dictionary empty for the caller to fill.
        /// </summary>
        public ResourceUnitPerUnitMultiplierChangedMessage(Guid projectId)
            : base(projectId)
        { }
    }
}
