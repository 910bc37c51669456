using Calretec.ExpertEstimation.ClientInfrastructure.Events;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes
{
    /// <summary>
    /// A code set of the current project changed (its codes, values or allocations).
    /// </summary>
    public class CodeSetUpdatedClientMessage : ClientMessageBase
    {
        public CodeSetUpdatedClientMessage(Guid codeSetId)
        {
            CodeSetId = codeSetId;
        }

        public Guid CodeSetId { get; }
    }
}
