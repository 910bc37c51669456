/*
 * Carries a new description for one entity. The Id inherited from EntityDto selects the target,
 * and Description holds the text under protobuf tag 1. The parameterless constructor lets
 * serializers create the object before its members are filled.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    /// TakeOffSetRequest class
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffSetDescriptionRequest : EntityDto
    {
        /// <summary>
        /// UpdateTakeOffSetDescriptionRequest Default Constructor
        /// </summary>
        public UpdateTakeOffSetDescriptionRequest() : base() { }

        /// <summary>
        /// Convenience constructor for callers that already have both values. It implicitly runs
        /// the parameterless EntityDto constructor first.
        /// </summary>
        public UpdateTakeOffSetDescriptionRequest(Guid id, string description)
        {
            Id = id;
            Description = description;
        }

        /// <summary>
        /// TakeOff Description
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Description { get; set; }
    }
}
