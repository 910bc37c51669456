/*
 * Writable view of project save points: adds one save point with a bool result, removes several at
 * once, and exposes them as updateable save points.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface IModifyProjectSavePoints : IProjectSavePoints, IHaveALockRecordId
    {
        bool AddSavePoint(ISavePoint savePoint);
        void RemoveSavePoints(IEnumerable<ISavePoint> savePointsToRemove);
        IEnumerable<IUpdateableSavePoint> SavePointsForUpdate { get; }
    }
}
