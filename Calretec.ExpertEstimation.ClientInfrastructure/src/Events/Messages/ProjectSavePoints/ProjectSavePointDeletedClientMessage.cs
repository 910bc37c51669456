/*
 * Keeps the deleted save point ids as the IEnumerable passed in; a lazy sequence would be
 * re-evaluated each time a handler enumerates it.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSavePoints
{
    public class ProjectSavePointDeletedClientMessage : ClientMessageBase
    {
        public ProjectSavePointDeletedClientMessage(IEnumerable<Guid> deletedSavePointIds)
        {
            DeletedSavePointIds = deletedSavePointIds;
        }

        public IEnumerable<Guid> DeletedSavePointIds { get; }
    }
}
