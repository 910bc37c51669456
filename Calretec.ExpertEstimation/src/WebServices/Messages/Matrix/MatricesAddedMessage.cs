using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message containing the new created Matrices.
    /// </summary>
    [DataContract]
    [ProtoContract]   
    public sealed class MatricesAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatricesAddedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the entire project.</param>
        /// <param name="addedMatricesById">The newly created matrices.</param>
        public MatricesAddedMessage(Guid projectId, Dictionary<Guid, MatrixDto> addedMatricesById)
            : base(projectId)
        {
            // The dictionary is stored by reference without a copy, and the keys are expected to
            // be matrix ids. Passing null leaves the property null. Deserialization replaces the
            // dictionary instead of merging into it.
            AddedMatrices = addedMatricesById;
        }

        /// <summary>
        /// The newly created matrices.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]  
        public Dictionary<Guid, MatrixDto> AddedMatrices { get; set; } = new Dictionary<Guid, MatrixDto>();
    }
}
