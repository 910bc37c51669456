using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Contains the ids of the Matrices that were deleted.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatricesDeletedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatricesDeletedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the entire project.</param>
        /// <param name="matrixIds">The id(s) of the deleted matrices.</param>
        public MatricesDeletedMessage(Guid projectId, Guid[] matrixIds)
            : base(projectId)
        {
            // The ids are copied into a new list, so later changes to the array do not affect the
            // message. Duplicates and Guid.Empty are kept as given. A null array throws
            // ArgumentNullException.
            MatrixIds = matrixIds.ToList();
        }

        /// <summary>
        /// The id(s) of the Matrices that was/were deleted.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> MatrixIds { get; set; } = new List<Guid>();
    }
}
