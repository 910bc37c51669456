/*
 * Records save points deleted from a project. The get-only property keeps the caller's sequence as
 * given, so a deferred source runs again on every enumeration.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints
{
    public class ProjectSavePointsDeletedFact : ProjectRelatedFact
    {
        public ProjectSavePointsDeletedFact(Guid projectId, IEnumerable<ISavePoint> deletedSavePoints) : base(projectId)
        {
            DeletedSavePoints = deletedSavePoints;
        }

        public IEnumerable<ISavePoint> DeletedSavePoints { get; }
    }
}
