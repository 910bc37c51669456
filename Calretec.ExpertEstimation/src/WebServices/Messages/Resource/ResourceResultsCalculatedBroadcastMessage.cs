using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    /// <summary>
    /// Message sent at once (not queued) when the resource results of a project have been calculated,
    /// so clients can refresh them.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class ResourceResultsCalculatedBroadcastMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer-only constructor.
        /// </summary>
        private ResourceResultsCalculatedBroadcastMessage() : base(Guid.Empty) { }

        public ResourceResultsCalculatedBroadcastMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
