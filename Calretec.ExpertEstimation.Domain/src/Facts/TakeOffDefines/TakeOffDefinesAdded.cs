/*
 * Project fact with the array of take off defines that were added. It is stored by reference, and
 * null or empty is not rejected.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines
{
    public class TakeOffDefinesAdded : ProjectRelatedFact
    {
        public TakeOffDefinesAdded(Guid projectId, TakeOffDefine[] newTakeOffDefines) : base(projectId)
        {
            NewTakeOffDefines = newTakeOffDefines;
        }

        public TakeOffDefine[] NewTakeOffDefines { get; set; }
    }
}
