/*
 * Wraps a list of predecessor strings so that it can serve as a dictionary value in
 * PredecessorsPerActivityDto.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class PredecessorsDto
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public List<string> Predecessors { get; set; } = new List<string>();
    }
}
