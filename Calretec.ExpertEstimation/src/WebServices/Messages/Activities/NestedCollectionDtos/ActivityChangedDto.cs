/*
 * Pairs the added and removed activities of one parent. It is the innermost value of the
 * child-activities change structure.
 */
using Calretec.ExpertEstimation.Dtos.Activities;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class ActivityChangedDto
    {
        /// <summary>
        /// OverwriteList on both lists stops protobuf-net from appending to the initialised empty
        /// lists.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true )]
        public List<ActivityDto> Added { get; set; } = new List<ActivityDto>();

        [DataMember, ProtoMember(2, OverwriteList = true)]
        public List<ActivityDto> Removed { get; set; } = new List<ActivityDto>();
    }
}
