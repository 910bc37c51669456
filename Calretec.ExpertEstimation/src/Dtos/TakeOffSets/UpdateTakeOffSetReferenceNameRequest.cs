/*
 * Carries a new reference name for one entity. The Id inherited from EntityDto selects the target,
 * and ReferenceName travels under protobuf tag 1. The parameterless constructor lets serializers
 * create the object before its members are filled.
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
    public class UpdateTakeOffSetReferenceNameRequest : EntityDto
    {
        /// <summary>
        /// UpdateTakeOffSetReferenceNameRequest Default Constructor
        /// </summary>
        public UpdateTakeOffSetReferenceNameRequest() : base() { }

        /// <summary>
        /// Sets both values at once. The parameterless EntityDto constructor runs implicitly before
        /// these assignments.
        /// </summary>
        public UpdateTakeOffSetReferenceNameRequest(Guid id, string referenceName)
        {
            Id = id;
            ReferenceName = referenceName;
        }

        /// <summary>
        /// TakeOff ReferenceName
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string ReferenceName { get; set; }
    }
}
