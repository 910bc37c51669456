using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that a single metric has been calculated.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricCalculatedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metricId">The metrics id that was calculated</param>
        /// <param name="result">The result value of the metrics calculation</param>
        public MetricCalculatedMessage(Guid projectId, Guid metricId, decimal? result)
            : base(projectId)
        {
            // No check links this id to the project id. Guid.Empty is accepted as it stands.
            MetricId = metricId;
            // A null result is kept as null and is not turned into zero. A calculation without a
            // value therefore stays distinguishable from a result of zero. Both wire formats carry
            // the nullable decimal.
            Result = result;
        }

        /// <summary>
        /// Id of the metric that was calculated.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MetricId { get; set; }

        /// <summary>
        /// Result from calculating the metric.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal? Result { get; private set; }
    }
}
