/*
 * Message with no payload; it signals only that an item's use-in-project setting was updated.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemUseInProjectUpdatedClientMessage : ClientMessageBase
    {
        public MatrixItemUseInProjectUpdatedClientMessage()
        {
        }
    }
}
