using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that a number of metrics have been removed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricsRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricsRemovedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metrics">An array of metric DTOs</param>
        public MetricsRemovedMessage(Guid projectId, MetricDto[] metrics) 
            : base(projectId)
        {
            // The array is copied into a new list. The list holds full DTOs, not just ids, so a
            // receiver has the details of each removed metric. A null array throws
            // ArgumentNullException, and an empty array gives an empty list.
            Metrics = metrics.ToList();
        }

        /// <summary>
        /// Details about the metrics that were removed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<MetricDto> Metrics { get; set; } = new List<MetricDto>();
    }
}
