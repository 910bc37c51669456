using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that one or several metric minima (that are not known to the recipient) of one or several metrics have changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricMinimumChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricMinimumChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedMinimumValuesById">Item Id's and minimum values.</param>
        public MetricMinimumChangedMessage(Guid projectId, Dictionary<Guid, decimal?> updatedMinimumValuesById) 
            : base(projectId)
        {
            // The dictionary reference is shared with the caller. The keys are the item ids as
            // given. A null value means the minimum has no value, which is different from that id
            // being absent. Passing null leaves the property null instead of an empty dictionary.
            UpdatedMinimumValuesById = updatedMinimumValuesById;
        }

        /// <summary>
        /// Minimums that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> UpdatedMinimumValuesById { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
