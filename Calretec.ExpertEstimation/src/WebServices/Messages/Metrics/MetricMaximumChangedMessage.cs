using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that metric maxima (that are not known to the recipient) of one or several metrics have changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricMaximumChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricMaximumChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedMaximumValuesById">Pairs of Id's and maximum values.</param>
        public MetricMaximumChangedMessage(Guid projectId, Dictionary<Guid, decimal?> updatedMaximumValuesById) 
            : base(projectId)
        {
            // This stores the caller's dictionary itself, not a copy. A null maximum for an id is
            // an entry of its own and differs from that id being absent. Passing null removes the
            // empty default. With OverwriteList, deserialization replaces the dictionary instead
            // of merging into it.
            UpdatedMaximumValuesById = updatedMaximumValuesById;
        }

        /// <summary>
        /// Maximums that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> UpdatedMaximumValuesById { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
