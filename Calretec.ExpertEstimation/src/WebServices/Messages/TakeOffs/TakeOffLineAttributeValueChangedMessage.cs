/*
 * Reports a new value for one attribute on one line of a take-off in a project. The take-off, line
 * and attribute ids locate the cell, and Value holds its decimal value.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffLineAttributeValueChangedMessage : ProjectScopedMessage
    {
        public TakeOffLineAttributeValueChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// The value is a decimal so that quantities keep calvetro precision.
        /// </summary>
        public TakeOffLineAttributeValueChangedMessage(Guid projectId, Guid takeOffId, Guid takeOffLineId,
            Guid takeOffAttributeId, decimal value) : base(projectId)
        {
            TakeOffId = takeOffId;
            TakeOffLineId = takeOffLineId;
            TakeOffAttributeId = takeOffAttributeId;
            Value = value;
        }

        /// <summary>
        /// This is the only member here with a public setter. The line id, attribute id and value
        /// can be set only by the constructor or on deserialization.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid TakeOffLineId { get; private set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid TakeOffAttributeId { get; private set; }

        /// <summary>
        /// A decimal keeps base-10 digits exactly, so a quantity such as 0.1 arrives as 0.1 rather
        /// than a binary approximation.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal Value { get; private set; }
    }
}
