using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that metric descriptions (that are not known to the recipient) of one or several metrics have changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricDescriptionChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedDescriptionValuesById">Pairs of Id's and descriptions.</param>
        public MetricDescriptionChangedMessage(Guid projectId, Dictionary<Guid, string> updatedDescriptionValuesById) 
            : base(projectId)
        {
            // The caller's dictionary is stored by reference, not copied. Later edits to that
            // dictionary change this message, and passing null replaces the empty default with
            // null. Each metric id appears at most once. Null descriptions are allowed as values.
            UpdatedDescriptionValuesById = updatedDescriptionValuesById;
        }

        /// <summary>
        /// Values that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> UpdatedDescriptionValuesById { get; set; } = new Dictionary<Guid, string>();
    }
}
