using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that metric names (that are not known to the recipient) of one or several metrics have changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricNameChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedMetricNameById">Pairs of Id's and metric names.</param>
        public MetricNameChangedMessage(Guid projectId, Dictionary<Guid, string> updatedMetricNameById) 
            : base(projectId)
        {
            // The caller's dictionary is kept by reference, not copied. Later changes to it show
            // up in the message until it is serialized. A null argument replaces the empty default
            // with null. Names are stored without any check.
            UpdatedMetricNameById = updatedMetricNameById;
        }

        /// <summary>
        /// Metric names that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> UpdatedMetricNameById { get; set; } = new Dictionary<Guid, string>();
    }
}
