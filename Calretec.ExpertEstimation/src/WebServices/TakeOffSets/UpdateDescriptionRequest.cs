using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Changes the descriptions of take-off sets, one request per set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateDescriptionRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateTakeOffSetDescriptionRequest> UpdateDescriptionRequests { get; set; } = new List<UpdateTakeOffSetDescriptionRequest>();
    }
}
