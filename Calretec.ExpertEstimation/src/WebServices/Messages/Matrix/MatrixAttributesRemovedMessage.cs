using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that matrix attributes have been removed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributesRemovedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatrixAttributesRemovedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated.</param>
        /// <param name="matrixId">The id of the matrix from which to remove attributes.</param>
        /// <param name="removed">Attributes that were removed.</param>
        public MatrixAttributesRemovedMessage(Guid projectId, Guid matrixId, MatrixAttributeMetadataDto[] removed)
            : base(projectId)
        {
            // All removed attributes in this message belong to this one matrix, so a single id
            // covers the whole list.
            MatrixId = matrixId;
            // The array is copied into a new list. A null array throws ArgumentNullException. The
            // matrix id and the list use separate proto field numbers, and changing those numbers
            // would break existing payloads.
            Removed = removed.ToList();
        }

        /// <summary>
        /// Id of the matrix the attributes were removed from.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; private set; }

        /// <summary>
        /// The removed attributes.
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<MatrixAttributeMetadataDto> Removed { get; private set; } = new List<MatrixAttributeMetadataDto>();
    }
}
