/*
 * Signals that a project's messages changed. It carries only the project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectMessages
{
    public class ProjectMessagesChanged : ProjectRelatedFact
    {
        public ProjectMessagesChanged(Guid projectId) : base(projectId)
        { }
    }
}
