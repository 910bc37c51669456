/*
 * Declares acquiring and releasing a save lock keyed by project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain
{
    public interface IAggregateSaveLockManager
    {
        void Acquire(Guid projectId);
        void Release(Guid projectId);
    }
}
