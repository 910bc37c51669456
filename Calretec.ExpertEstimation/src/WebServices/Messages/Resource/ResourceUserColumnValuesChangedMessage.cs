/*
 * Reports changed user-defined column values for resources of a project. Each resource id maps to
 * a UserDefinedColumnValuesDto, which itself maps column ids to strings.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUserColumnValuesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Nested dictionaries are wrapped in UserDefinedColumnValuesDto so that each value is one
        /// protobuf message. OverwriteList replaces the default on read.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, UserDefinedColumnValuesDto> ColumnValuesByResourceId { get; set; } = new Dictionary<Guid, UserDefinedColumnValuesDto>();

        public ResourceUserColumnValuesChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// clientId is optional and null when omitted; it is stored in ClientId. The dictionary is
        /// filled after construction.
        /// </summary>
        public ResourceUserColumnValuesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
