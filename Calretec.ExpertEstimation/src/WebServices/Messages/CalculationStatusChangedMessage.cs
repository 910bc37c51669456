using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Reports a calculation status change for a project, with a sequence number. The setters are
    /// private, so values only come from the constructor or the serializer.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class CalculationStatusChangedMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// The type of calculation that the message refers to.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ScheduledCalculationType CalculationType { get; private set; }

        /// <summary>
        /// The new status of the calculation in question.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public CalculationStatus CalculationStatus { get; private set; }
        
        /// <summary>
        /// A sequence number generated when the calculation status changed.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public long SequenceNumber { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Deserialization path. IsCritical keeps its default of false here and is restored from
        /// the wire.
        /// </summary>
        public CalculationStatusChangedMessage() : base(Guid.Empty) { }

        public CalculationStatusChangedMessage(Guid projectId, ScheduledCalculationType calculationType, CalculationStatus calculationStatus, long sequenceNumber) : base(projectId)
        {
            // Marked critical, so per Message.IsCritical it survives a server shutdown and is
            // never dropped by the ttl check.
            IsCritical = true;
            CalculationType = calculationType;
            CalculationStatus = calculationStatus;
            SequenceNumber = sequenceNumber;
        }

        #endregion
    }
}
