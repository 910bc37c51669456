using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Request For TakeOffItemsEligibleForProrata
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffItemsEligibleForProrataRequest : IRequest
    {
        /// <summary>
        /// TakeOffSetId
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

        /// <summary>
        /// UpdateTakeOffDto of type UpdateTakeOffDto
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public UpdateTakeOffDto UpdateTakeOffDto { get; set; }

        /// <summary>
        /// reference_Name of the takeoffSet
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string TakeOffSetReferenceName { get; set; }
    }
}
