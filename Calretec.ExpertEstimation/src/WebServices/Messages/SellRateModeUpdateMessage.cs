/*
 * Carries a project's sell-rate-mode flag as a project-scoped message. The message can be
 * serialized by both protobuf-net and the data-contract serializer.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SellRateModeUpdateMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Parameterless form for serializers; it passes Guid.Empty as the project id.
        /// </summary>
        public SellRateModeUpdateMessage() : base(Guid.Empty)
        {
            ;
        }

        public SellRateModeUpdateMessage(Guid projectId, bool useSellRateMode) : base(projectId)
        {
            UseSellRateMode = useSellRateMode;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool UseSellRateMode { get; set; }
    }
}
