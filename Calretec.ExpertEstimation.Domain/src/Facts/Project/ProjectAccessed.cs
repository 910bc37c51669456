/*
 * Records that a project was accessed, naming the machine and user name the caller gives; of the
 * three properties, only the project id can be reassigned afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectAccessed : IFact
    {
        public ProjectAccessed(Guid projectId, string machine, string userName)
        {
            ProjectId = projectId;
            Machine = machine;
            UserName = userName;
        }

        public Guid ProjectId { get; set; }
        public string Machine { get; private set; }
        public string UserName { get; private set; }
    }
}
