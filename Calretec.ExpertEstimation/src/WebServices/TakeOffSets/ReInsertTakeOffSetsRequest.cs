using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Puts removed take-off sets back, as they were when removed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReInsertTakeOffSetsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetReinsertModel> TakeOffSetReinsertModels { get; set; } = new List<TakeOffSetReinsertModel>();
    }
}
