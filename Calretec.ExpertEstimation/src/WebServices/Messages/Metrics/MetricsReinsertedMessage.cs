using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that a number of metrics had previously been removed and are now inserted again.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricsReinsertedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricsReinsertedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metrics">An array of metric DTOs</param>
        public MetricsReinsertedMessage(Guid projectId, IEnumerable<MetricDto> metrics) 
            : base(projectId)
        {
            // ToList takes a snapshot of the sequence and evaluates any lazy query here.
            // Duplicates are kept. A null sequence throws ArgumentNullException. The full DTOs are
            // sent, so a receiver can restore the metrics without looking them up.
            Metrics = metrics.ToList();
        }

        /// <summary>
        /// Details about the metrics that were reinserted.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<MetricDto> Metrics { get; set; } = new List<MetricDto>();
    }
}
