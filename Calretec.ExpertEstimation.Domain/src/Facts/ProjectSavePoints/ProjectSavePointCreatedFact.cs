/*
 * Records the creation of a project save point. The save point is held through ISavePoint and is
 * fixed once the constructor runs.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints
{
    public class ProjectSavePointCreatedFact : ProjectRelatedFact
    {
        public ProjectSavePointCreatedFact(Guid projectId, ISavePoint savePoint) : base(projectId)
        {
            SavePoint = savePoint;
        }

        public ISavePoint SavePoint { get; }
    }
}
