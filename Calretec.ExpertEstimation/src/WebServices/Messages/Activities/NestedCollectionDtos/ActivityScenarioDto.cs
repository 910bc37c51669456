/*
 * Wraps a map from parent activity id to its added and removed children. It is the middle level of
 * ChildActivitiesChangedMessage.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityScenarioDto
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, ActivityChangedDto> ParentActivityById { get; set; }
            = new Dictionary<Guid, ActivityChangedDto>();
    }
}
