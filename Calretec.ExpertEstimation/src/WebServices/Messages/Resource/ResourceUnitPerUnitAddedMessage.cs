/*
 * Announces unit-per-unit entries added to resources of a project, one DTO per resource id. The
 * constructor takes only the project id, so callers fill the dictionary afterwards.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitPerUnitAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Holds one UnitPerUnitDto per resource, so a single message can add only one entry to
        /// each resource.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UnitPerUnitDto> UnitPerUnitByResourceId { get; set; } = new Dictionary<Guid, UnitPerUnitDto>();

        public ResourceUnitPerUnitAddedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Leaves UnitPerUnitByResourceId empty; add entries through the public setter or the
        /// dictionary itself.
        /// </summary>
        public ResourceUnitPerUnitAddedMessage(Guid projectId)
            : base(projectId)
        { }

    }
}
