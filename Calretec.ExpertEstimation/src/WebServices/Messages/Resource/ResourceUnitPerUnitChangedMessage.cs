/*
 * Announces changed unit-per-unit entries in a project. Each resource id maps to a
 * UnitsPerUnitsDto wrapper, so one resource can report several entries at once.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitPerUnitChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The value type is the UnitsPerUnitsDto wrapper, not a bare array, so each resource's
        /// entries travel as one nested message. OverwriteList replaces the initial empty
        /// dictionary.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UnitsPerUnitsDto> UnitPerUnitByResourceId { get; set; } = new Dictionary<Guid, UnitsPerUnitsDto>();

        public ResourceUnitPerUnitChangedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Only the project id is set here; callers must populate the dictionary before sending.
        /// </summary>
        public ResourceUnitPerUnitChangedMessage(Guid projectId)
            : base(projectId)
        { }

    }
}
