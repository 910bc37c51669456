/*
 * Message with no payload; it signals only that a use-in-project setting changed.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixUseInProjectUpdatedClientMessage : ClientMessageBase
    {
        public MatrixUseInProjectUpdatedClientMessage()
        {
        }
    }
}
