using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that a matrix attribute type has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributeTypeChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatrixAttributeTypeChangedMessage() 
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="newAttributeTypesByIdByMatrixId">Pairs of Id's and matrix</param>
        public MatrixAttributeTypeChangedMessage(Guid projectId, Dictionary<Guid, MatrixAttributeTypesByIdDto> newAttributeTypesByIdByMatrixId) 
            : base(projectId)
        {
            // The outer key is the matrix id, and each value maps attribute ids to their new
            // types. The dictionary is stored by reference. Passing null leaves the property null,
            // and only the constructor and the serializer can set it because the setter is
            // private.
            NewAttributeTypesByIdByMatrixId = newAttributeTypesByIdByMatrixId;
        }

        /// <summary>
        /// Changed matrix attribute types.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, MatrixAttributeTypesByIdDto> NewAttributeTypesByIdByMatrixId { get; private set; } = new Dictionary<Guid, MatrixAttributeTypesByIdDto>();
    }
}
