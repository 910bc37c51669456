/*
 * Contract for a cache of take-off attribute entries, each tied to a project id, an id and a name,
 * started with the application through IStartWhenAppStarts.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using System;

namespace Calretec.ExpertEstimation.Domain.CacheManagers
{
    public interface ITakeOffAttributeCacheManager : IStartWhenAppStarts
    {
        /// <summary>
        /// Takes an array of project ids, so one call can gather attributes across several
        /// projects.
        /// </summary>
        TakeOffAttributeCacheItemDto[] GetAllDistinctTakeOffAttributes(Guid[] forProjectIds);
        void AddOrUpdateAttributeInCache(Guid projectId, Guid id, string name);
        void RemoveAttributeFromCache(Guid id);
    }
}
