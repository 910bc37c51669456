/*
 * Carries a new name for one entity. The Id inherited from EntityDto selects the target, and Name
 * travels under protobuf tag 1. The parameterless constructor lets serializers create the object
 * before its members are filled.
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
    public class UpdateTakeOffSetNameRequest : EntityDto
    {
        /// <summary>
        /// UpdateTakeOffSetNameRequest Default Constructor
        /// </summary>
        public UpdateTakeOffSetNameRequest() : base() { }

        /// <summary>
        /// Sets both values at once. The parameterless EntityDto constructor runs implicitly before
        /// the body.
        /// </summary>
        public UpdateTakeOffSetNameRequest(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// TakeOff Name
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }
    }
}
