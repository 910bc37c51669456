/*
 * Message naming a matrix and a define, identified by name, whose sort order was updated; both
 * values are read-only after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDefineSortOrderUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public string DefineName { get; }

        public MatrixDefineSortOrderUpdatedClientMessage(Guid matrixId, string defineName)
        {
            MatrixId = matrixId;
            DefineName = defineName;
        }
    }
}
