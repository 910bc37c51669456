using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Informs that metric result types that are not known to the recipient have changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricResultTypeChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MetricResultTypeChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }
        
        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="updatedResultTypeValuesById">Pairs of Id's and result types.</param>
        public MetricResultTypeChangedMessage(Guid projectId, Dictionary<Guid, MetricResultType> updatedResultTypeValuesById) 
            : base(projectId)
        {
            // The dictionary is stored by reference, not copied. The enum values are not checked,
            // so a value outside the defined members is sent as given. Passing null leaves the
            // property null. Because of OverwriteList, deserialization replaces the dictionary
            // instead of merging into it.
            UpdatedResultTypeValuesById = updatedResultTypeValuesById;
        }

        /// <summary>
        /// Values that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, MetricResultType> UpdatedResultTypeValuesById { get; set; } = new Dictionary<Guid, MetricResultType>();
    }
}
