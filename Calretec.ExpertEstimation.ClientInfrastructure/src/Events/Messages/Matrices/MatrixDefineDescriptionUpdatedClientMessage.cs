/*
 * Message naming a matrix and one of its defines whose description was updated; the define is
 * identified by name, not by id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDefineDescriptionUpdatedClientMessage : ClientMessageBase
    {
        public MatrixDefineDescriptionUpdatedClientMessage(Guid matrixId, string defineName)
        {
            MatrixId = matrixId;
            DefineName = defineName;
        }

        public Guid MatrixId { get; private set; }

        public string DefineName { get; }
    }
}
