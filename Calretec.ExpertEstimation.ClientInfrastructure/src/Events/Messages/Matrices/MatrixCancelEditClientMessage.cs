/*
 * Message with no payload; it signals only that a matrix edit was cancelled.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCancelEditClientMessage : ClientMessageBase
    {
        public MatrixCancelEditClientMessage() { }
    }
}
