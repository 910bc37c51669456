using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that a new metric has been pasted into the project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricPastedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricPastedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metric">An instance of the metric DTO</param>
        public MetricPastedMessage(Guid projectId, MetricDto metric) 
            : base(projectId)
        {
            // This stores the same DTO instance without a copy. The message differs from the
            // added-metric message only in its type. Receivers tell a paste apart from an add by
            // the message type, since the fields are the same.
            Metric = metric;
        }

        /// <summary>
        /// Details about the new metric.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public MetricDto Metric { get; set; }
    }
}
