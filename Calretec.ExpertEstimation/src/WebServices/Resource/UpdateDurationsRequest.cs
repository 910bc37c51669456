/*
 * Batches duration updates for group resources into one request, one DTO per update; the list
 * starts empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class UpdateDurationsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateGroupResourceDurationRequestDto> Requests { get; set; } = new List<UpdateGroupResourceDurationRequestDto>();
    }
}
