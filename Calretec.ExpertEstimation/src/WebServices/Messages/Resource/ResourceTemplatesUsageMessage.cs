
/*
 * Project-scoped message with a single flag, AreUsed, that tells whether resource templates are in
 * use; the parameterless constructor leaves it false.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class ResourceTemplatesUsageMessage : ProjectScopedMessage
    {
        public ResourceTemplatesUsageMessage()
            : base(Guid.Empty)
        {
        }

        public ResourceTemplatesUsageMessage(Guid projectId, bool areUsed)
            : base(projectId)
        {
            AreUsed = areUsed;
        }

        [DataMember, ProtoMember(1)]
        public bool AreUsed { get; set; }
    }
}
