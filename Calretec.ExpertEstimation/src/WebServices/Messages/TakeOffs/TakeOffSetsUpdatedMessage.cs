/*
 * Carries the updated take-off set DTOs for a project. The list starts empty, and callers add or
 * assign the sets after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffSetsUpdatedMessage : ProjectScopedMessage
    {
        // Required for serialization
        public TakeOffSetsUpdatedMessage() : base(Guid.Empty)
        {
            ;
        }

        public TakeOffSetsUpdatedMessage(Guid projectId) : base(projectId)
        {
            ;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<TakeOffSetDto> TakeOffSets { get; set; } = new List<TakeOffSetDto>();
    }
}
