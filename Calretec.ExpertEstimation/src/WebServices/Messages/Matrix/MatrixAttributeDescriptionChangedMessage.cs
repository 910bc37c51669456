using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that a matrix attribute description has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributeDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatrixAttributeDescriptionChangedMessage() 
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="newAttributeDescriptionsByIdByMatrixId">Pairs of Id's and matrix</param>
        public MatrixAttributeDescriptionChangedMessage(Guid projectId, Dictionary<Guid, MatrixAttributeDescriptionsDto> newAttributeDescriptionsByIdByMatrixId)
            : base(projectId)
        {
            // The outer key is the matrix id, and each value groups the changed attribute
            // descriptions of that matrix. The dictionary is stored by reference, not copied. A
            // null argument replaces the empty default. Deserialization replaces the dictionary as
            // a whole because of OverwriteList.
            NewAttributeDescriptionsByIdByMatrixId = newAttributeDescriptionsByIdByMatrixId;
        }

        /// <summary>
        /// Updated Attribute descriptions.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, MatrixAttributeDescriptionsDto> NewAttributeDescriptionsByIdByMatrixId { get; set; } = new Dictionary<Guid, MatrixAttributeDescriptionsDto>();
    }
}
