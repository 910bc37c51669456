/*
 * Records a change to a project note's content. The note can be set only inside the class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectNote
{
    public class ProjectNoteContentUpdated : ProjectRelatedFact
    {
        /// <summary>
        /// The fully qualified name is needed here because inside namespace Facts.ProjectNote a
        /// bare ProjectNote would resolve to that namespace, not to the entity.
        /// </summary>
        public ProjectNoteContentUpdated(Guid projectId, Entities.ProjectNotesAggregate.ProjectNote note) : base(projectId)
        {
            Note = note;
        }

        public Entities.ProjectNotesAggregate.ProjectNote Note { get; private set; }
    }
}
