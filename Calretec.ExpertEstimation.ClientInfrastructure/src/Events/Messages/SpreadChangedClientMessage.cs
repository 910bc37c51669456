/*
 * Message recording whether a spread has been performed; the flag can be set only through the
 * constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SpreadChangedClientMessage : ClientMessageBase
    {
        public SpreadChangedClientMessage(bool hasSpreadBeenPerformed)
        {
            this.HasSpreadBeenPerformed = hasSpreadBeenPerformed;
        }

        public bool HasSpreadBeenPerformed { get; private set; }
    }
}
