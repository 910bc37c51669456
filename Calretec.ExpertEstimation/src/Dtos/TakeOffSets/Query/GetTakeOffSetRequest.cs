using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Request For GetTakeOffSet
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetRequest : IRequest
    {
        /// <summary>
        /// TakeOffSetId
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }
    }
}
