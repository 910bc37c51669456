using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that a new metric has been added to the project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricAddedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metric">An instance of the metric DTO</param>
        public MetricAddedMessage(Guid projectId, MetricDto metric) 
            : base(projectId)
        {
            // The DTO reference is stored without a copy, so any change to that object before
            // serialization shows up in the message. A null metric is accepted and leaves the
            // property null, just like the parameterless constructor.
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
