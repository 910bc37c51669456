/*
 * Carries the changed save point ids as a HashSet, so each id appears once and handlers can test
 * membership quickly.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSavePoints
{
    public class ProjectSavePointDescriptionsChangedClientMessage : ClientMessageBase
    {
        public ProjectSavePointDescriptionsChangedClientMessage(HashSet<Guid> changedSavePointIds)
        {
            ChangedSavePointIds = changedSavePointIds;
        }

        public HashSet<Guid> ChangedSavePointIds { get; }
    }
}
