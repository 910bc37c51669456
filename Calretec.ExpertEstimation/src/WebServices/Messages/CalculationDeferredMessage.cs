/*
 * Notifies the subscribers of one project that a calculation of the given scheduled type was
 * deferred. The project id lives in the ProjectScopedMessage base, and CalculationType is this
 * class's only own field.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class CalculationDeferredMessage : ProjectScopedMessage
    {
        #region Properties

        /// <summary>
        /// Define the type of calculation being deferred.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ScheduledCalculationType CalculationType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Used when deserializing. The project id handed to the base starts as Guid.Empty.
        /// </summary>
        public CalculationDeferredMessage() : base(Guid.Empty) { }

        public CalculationDeferredMessage(Guid projectId, ScheduledCalculationType calculationType) : base(projectId)
        {
            CalculationType = calculationType;
        }

        #endregion
    }
}
