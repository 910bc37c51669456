/*
 * Save point whose name and description can be changed; each setter also takes a project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface IUpdateableSavePoint : ISavePoint
    {
        void SetName(Guid projectId, string newName);
        void SetDescription(Guid projectId, string newDescription);
    }
}
