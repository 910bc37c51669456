/*
 * Project fact with the array of take off defines that were removed. It is stored by reference
 * without null or empty checks.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines
{
    public class TakeOffDefinesRemoved : ProjectRelatedFact
    {
        public TakeOffDefinesRemoved(Guid projectId, TakeOffDefine[] removedTakeOffDefines) : base(projectId)
        {
            RemovedTakeOffDefines = removedTakeOffDefines;
        }

        public TakeOffDefine[] RemovedTakeOffDefines { get; set; }
    }
}
