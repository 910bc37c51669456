/*
 * Message naming a matrix and a define, by name, whose value was updated; both are set once by the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDefineValueUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public string DefineName { get; }

        public MatrixDefineValueUpdatedClientMessage(Guid matrixId, string defineName)
        {
            MatrixId = matrixId;
            DefineName = defineName;
        }
    }
}
