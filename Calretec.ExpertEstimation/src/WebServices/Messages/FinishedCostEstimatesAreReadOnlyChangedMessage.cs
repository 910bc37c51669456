/*
 * Broadcasts, per project, the new value of the FinishedCostEstimatesAreReadOnly flag. It has the
 * same shape as the check-estimates flag message, with the flag fixed by the constructor through a
 * private setter.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class FinishedCostEstimatesAreReadOnlyChangedMessage : ProjectScopedMessage
    {
        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public bool FinishedCostEstimatesAreReadOnly { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// For serializers. The flag defaults to false.
        /// </summary>
        public FinishedCostEstimatesAreReadOnlyChangedMessage() : base(Guid.Empty) { }

        public FinishedCostEstimatesAreReadOnlyChangedMessage(Guid projectId, bool finishedostEstimatesAreReadOnly) : base(projectId)
        {
            FinishedCostEstimatesAreReadOnly = finishedostEstimatesAreReadOnly;
        }

        #endregion
    }
}
