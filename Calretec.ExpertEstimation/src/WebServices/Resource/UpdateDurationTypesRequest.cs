/*
 * Batches duration-type updates for group resources into one request; the list starts empty, so an
 * unfilled request sends no updates.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class UpdateDurationTypesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateGroupResourceDurationTypeRequestDto> Requests { get; set; } = new List<UpdateGroupResourceDurationTypeRequestDto>();
    }
}
