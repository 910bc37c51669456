using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    /// <summary>
    /// Message to trigger when the <c>AppliedFactor</c> has been updated for a <see cref="ElementDto"/> or for a <see cref="GroupResourceDto"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class BaseResourceAppliedFactorUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Public for the serializers; the project id is empty until read.
        /// </summary>
        public BaseResourceAppliedFactorUpdatedMessage() : base(Guid.Empty) { }

        public BaseResourceAppliedFactorUpdatedMessage(Guid projectId, Dictionary<Guid, decimal> updatedAppliedFactorsById) : base(projectId)
        {
            // Stored by reference, with no null check; keys are resource ids.
            UpdatedAppliedFactorsById = updatedAppliedFactorsById;
        }

        /// <summary>
        /// Contains all the new <c>AppliedFactor</c> values that were updated by the Server by <c>ResourceId</c>.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> UpdatedAppliedFactorsById { get; set; } = new Dictionary<Guid, decimal>();
    }
}
