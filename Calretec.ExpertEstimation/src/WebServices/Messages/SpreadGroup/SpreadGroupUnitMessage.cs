/*
 * Carries a spread group's unit text, addressed by project and entity id, for DataContract and
 * protobuf-net serialization.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SpreadGroup
{
    [DataContract]
    [ProtoContract]
    public sealed class SpreadGroupUnitMessage : ProjectScopedMessageForAnEntity
    {
        public SpreadGroupUnitMessage() : base(Guid.Empty, Guid.Empty) { }

        /// <summary>
        /// The unit string is stored as given, with no check for null or empty text.
        /// </summary>
        public SpreadGroupUnitMessage(Guid projectId, Guid entityId, string unit)
            : base(projectId, entityId)
        {
            Unit = unit;
        }

        [DataMember]
        [ProtoMember(1)]
        public string Unit { get; set; }
    }
}
