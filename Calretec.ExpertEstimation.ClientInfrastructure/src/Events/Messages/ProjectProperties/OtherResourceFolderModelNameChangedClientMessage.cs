/*
 * Carries an IFolderModel reference set once in the constructor; the folder object itself is
 * shared with handlers, not copied.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class OtherResourceFolderModelNameChangedClientMessage : ClientMessageBase
    {
        public OtherResourceFolderModelNameChangedClientMessage(IFolderModel otherFolder)
        {
            OtherFolder = otherFolder;
        }

        public IFolderModel OtherFolder { get; }
    }
}
