/*
 * Maps an activity id to its predecessor list. It is the value under each outer key of
 * ScenarioActivityPredecessorsChangedMessage.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class PredecessorsPerActivityDto
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, PredecessorsDto> PredecessorsPerActivity { get; set; }
            = new Dictionary<Guid, PredecessorsDto>();
    }
}
