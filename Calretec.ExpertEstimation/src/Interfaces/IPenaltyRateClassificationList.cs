/*
 * A lock id plus the penalty rate classification items.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IPenaltyRateClassificationList : IGetPersisted
    {
        Guid LockId { get; }
        IEnumerable<IPenaltyRateClassification> Items { get; }
    }
}
