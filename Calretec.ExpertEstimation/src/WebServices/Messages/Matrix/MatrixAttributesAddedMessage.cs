using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that matrix attributes have been added.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributesAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatrixAttributesAddedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated.</param>
        /// <param name="added">Attributes that were added.</param>
        public MatrixAttributesAddedMessage(Guid projectId, List<MatrixAttributeMetadataDto> added)
            : base(projectId)
        {
            // Unlike the removed-attributes message, this keeps the caller's own list instead of
            // copying it. Later changes to that list reach the message, and a null list leaves the
            // property null. No matrix id is carried separately here.
            Added = added;
        }

        /// <summary>
        /// The added attributes.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<MatrixAttributeMetadataDto> Added { get; private set; } = new List<MatrixAttributeMetadataDto>();
    }
}
