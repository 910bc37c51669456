/*
 * Carries the changed project ids in a settable HashSet that the constructor leaves null until
 * something assigns it.
 */
using System;
using System.Collections.Generic;


namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects
{
    public class ProjectsArchiveStatusChangedClientMessage : ClientMessageBase
    {
        public HashSet<Guid> IdsThatChanged { get; set; }

        public ProjectsArchiveStatusChangedClientMessage()
        {
        }
    }
}
