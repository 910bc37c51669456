/*
 * Carries the deleted project ids as a List kept by reference; both the list and the property can
 * be changed afterwards.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectDeletedClientMessage : ClientMessageBase
    {
        public ProjectDeletedClientMessage(List<Guid> projectIds)
        {
            ProjectIds = projectIds;
        }

        public List<Guid> ProjectIds { get; set; }
    }
}
