/*
 * Broadcasts, per project, the new value of the CheckCostEstimatesAreReadOnly flag. The flag has a
 * private setter, so outside deserialization it is fixed by the constructor.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class CheckCostEstimatesAreReadOnlyChangedMessage : ProjectScopedMessage
    {
        #region Properties

        [DataMember]
        [ProtoMember(1)]
        public bool CheckCostEstimatesAreReadOnly { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Left for serializers. The flag stays false until the payload is read.
        /// </summary>
        public CheckCostEstimatesAreReadOnlyChangedMessage() : base(Guid.Empty) { }

        public CheckCostEstimatesAreReadOnlyChangedMessage(Guid projectId, bool checkCostEstimatesAreReadOnly) : base(projectId)
        {
            CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
        }

        #endregion
    }
}
