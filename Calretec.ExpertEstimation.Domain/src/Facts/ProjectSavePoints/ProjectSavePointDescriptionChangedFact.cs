/*
 * Records a change to a save point's description. The whole save point is carried, and the
 * property is get-only after construction.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints
{
    public class ProjectSavePointDescriptionChangedFact : ProjectRelatedFact
    {
        public ProjectSavePointDescriptionChangedFact(Guid projectId, ISavePoint savePoint) : base(projectId)
        {
            SavePoint = savePoint;
        }

        public ISavePoint SavePoint { get; }
    }
}
