/*
 * Keeps the save points of one project and a lock record id, with the project link held by the
 * base class. AddSavePoint accepts a save point only when neither that instance nor its Id is
 * already present. RemoveSavePoints drops the given save points and raises one
 * ProjectSavePointsDeletedFact that lists only those actually removed. Reads return array
 * snapshots, so callers cannot change the internal list through them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

#endregion

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectSavePointsSurrogate))]
    public class ProjectSavePoints : 
        OneToOneAggregateOfAProject, IModifyProjectSavePoints,
        IHaveALockRecordId
    {
        private readonly List<ISavePoint> _savePoints;

        public ProjectSavePoints()
        {
            _savePoints = new List<ISavePoint>();
        }

        public ProjectSavePoints(Guid projectId) : base(projectId)
        {
            _savePoints = new List<ISavePoint>();
            // Only this constructor and SetLockRecordId produce a non-empty lock id; the
            // parameterless one leaves LockRecordId at Guid.Empty.
            LockRecordId = Guid.NewGuid();
        }

        [JsonConstructor]
        public ProjectSavePoints(Guid projectId, IEnumerable<ISavePoint> savePoints, 
                                 Guid lockRecordId) : base(projectId)
        {
            // Copies the incoming sequence so later changes to the caller's collection do not
            // reach this aggregate.
            _savePoints = savePoints.IsNullOrEmpty() ? new List<ISavePoint>() : new List<ISavePoint>(savePoints);
            LockRecordId = lockRecordId;
        }

        public Guid LockRecordId { get; private set;}

        public void SetLockRecordId(Guid lockRecordId)
        {
            LockRecordId = lockRecordId;
        }

        public IEnumerable<ISavePoint> SavePoints => _savePoints.ToArray();

        [JsonIgnore]
        public IEnumerable<IUpdateableSavePoint> SavePointsForUpdate => _savePoints.Cast<IUpdateableSavePoint>().ToArray();

        public bool AddSavePoint(ISavePoint savePoint)
        {
            if (_savePoints.Contains(savePoint))
            {
                return false;
            }
            // Catches a different instance that carries an Id already held. For example, with a
            // save point of Id X stored, adding a new object with Id X returns false and leaves
            // the list unchanged.
            if (_savePoints.Any(sp => sp.Id == savePoint.Id))
            {
                return false;
            }
            _savePoints.Add(savePoint);
            return true;
        }

        public void RemoveSavePoints(IEnumerable<ISavePoint> savePointsToRemove)
        {
            if (savePointsToRemove.IsNullOrEmpty())
            {
                return;
            }
            // The removal happens inside the Where predicate, so ToArray is what runs it. A save
            // point listed twice is removed on its first pass and rejected on its second, so it
            // appears once in the fact.
            var removedSavePoints = savePointsToRemove.Where(RemoveSavePoint)
                                                      .ToArray();

            // When nothing was removed, no fact is raised.
            if (removedSavePoints.Any())
            {
                DomainFacts.Raise(new ProjectSavePointsDeletedFact(Id, removedSavePoints));
            }
        }

        private bool RemoveSavePoint(ISavePoint savePoint)
        {
            bool existedInCollection = _savePoints.Contains(savePoint);
            if (!existedInCollection)
            {
                return false;
            }
            _savePoints.Remove(savePoint);
            return true;
        }
    }
}
