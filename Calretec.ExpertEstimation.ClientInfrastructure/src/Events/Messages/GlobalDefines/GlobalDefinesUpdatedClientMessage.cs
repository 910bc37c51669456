/*
 * Message with no payload; its type alone tells subscribers that global defines were updated,
 * without saying which ones.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines
{
    public class GlobalDefinesUpdatedClientMessage : ClientMessageBase
    {
        public GlobalDefinesUpdatedClientMessage() { }
    }
}
