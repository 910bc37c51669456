/*
 * Declares listing the ids of cached aggregates as a set, and purging aggregates by one id.
 */
using Calretec.ExpertEstimation.Domain.Entities; 
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IServerManagementDomainService
    {
        ISet<Guid> GetCachedAggregateIds();

        void PurgeAggrgegatesWithId(Guid id);
    }
}
