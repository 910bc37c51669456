using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that one or many metric have changed
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricsCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricsCalculatedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedTotalsByMetricId">Metric Id's and result values.</param>
        public MetricsCalculatedMessage(Guid projectId, Dictionary<Guid, decimal?> updatedTotalsByMetricId)
            : base(projectId)
        {
            // The caller's dictionary is stored by reference. A null total for a metric is sent as
            // null and is not treated as zero. Passing null replaces the empty default. Only the
            // totals that changed are expected here.
            UpdatedTotalsByMetricId = updatedTotalsByMetricId;
        }

        /// <summary>
        /// Totals that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> UpdatedTotalsByMetricId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
