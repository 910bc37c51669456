/*
 * Reports, for one project, that a scheduled calculation of the given type failed. It has the same
 * shape as the deferred-calculation message, with the project id kept by the ProjectScopedMessage
 * base.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class CalculationErrorMessage : ProjectScopedMessage
    {

        #region Properties

        /// <summary>
        /// Define the type of calculation on which the calculation error occurred.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ScheduledCalculationType CalculationType { get; set; }

        #endregion

        #region Constructors

        public CalculationErrorMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Pass the real project id here, because the parameterless form scopes the message to
        /// Guid.Empty.
        /// </summary>
        public CalculationErrorMessage(Guid projectId, ScheduledCalculationType calculationType) : base(projectId)
        {
            CalculationType = calculationType;
        }

        #endregion
    }
}
