/*
 * Read-only view of a project's save points, tied to a lock record id.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface IProjectSavePoints : IHaveALockRecordId
    {
        IEnumerable<ISavePoint> SavePoints { get; }
    }
}
