/*
 * Pairs a scope Guid, passed to the base, with a settable array of folder Guids; Guid is written
 * here with its full name, System.Guid.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class SetProjectFolderIconAsCollapsedClientMessage : ScopedClientMessageBase
    {
        public SetProjectFolderIconAsCollapsedClientMessage(System.Guid scopeId, System.Guid[] folders) : base(scopeId)
        {
            Folders = folders;
        }

        public System.Guid[] Folders { get; set; }
    }
}
