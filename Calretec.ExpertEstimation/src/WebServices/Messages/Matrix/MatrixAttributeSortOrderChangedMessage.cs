using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Informs that a matrix attribute sort order has changed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixAttributeSortOrderChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public MatrixAttributeSortOrderChangedMessage() 
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="newAttributeSortOrdersByIdByMatrixId">Pairs of Id's and matrix</param>
        public MatrixAttributeSortOrderChangedMessage(Guid projectId, Dictionary<Guid, MatrixAttributeSortOrdersDto> newAttributeSortOrdersByIdByMatrixId) 
            : base(projectId)
        {
            // The outer key is the matrix id, and each value holds the new sort orders for that
            // matrix's attributes. The dictionary reference is shared with the caller. Passing
            // null replaces the empty default with null.
            NewAttributeSortOrdersByIdByMatrixId = newAttributeSortOrdersByIdByMatrixId;
        }

        /// <summary>
        /// Changed matrix attribute sort orders.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, MatrixAttributeSortOrdersDto> NewAttributeSortOrdersByIdByMatrixId { get; set; } = new Dictionary<Guid, MatrixAttributeSortOrdersDto>();
    }
}
