/*
 * Message carrying the matrix count after a change, as a read-only value set by the constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCountChangedClientMessage : ClientMessageBase
    {
        public int CurrentMatrixCount { get; }

        public MatrixCountChangedClientMessage(int currentMatrixCount)
        {
            CurrentMatrixCount = currentMatrixCount;
        }
    }
}
