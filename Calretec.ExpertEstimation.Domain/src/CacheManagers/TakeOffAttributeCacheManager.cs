/*
 * Keeps an in-memory map of take-off attributes, keyed by attribute id, for the whole application.
 * Start fills it once from the take-off sets of every project in the project schedule. Callers
 * then keep it current with AddOrUpdateAttributeInCache and RemoveAttributeFromCache.
 * GetAllDistinctTakeOffAttributes reads the map to count how many cached attributes share each
 * name, optionally limited to some projects.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.CacheManagers;
public class TakeOffAttributeCacheManager : ITakeOffAttributeCacheManager, IStartWhenAppStarts
{
    private readonly ILifetimeScope _lifetimeScope;
    /// <summary>
    /// Shared by every caller for the life of the manager; the concurrent dictionary lets reads and
    /// single adds or removes run from several threads.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, TakeOffAttributeCacheItem> _attributesById;

    public TakeOffAttributeCacheManager(ILifetimeScope lifetimeScope)
    {
        _lifetimeScope = lifetimeScope;
        _attributesById = new ConcurrentDictionary<Guid, TakeOffAttributeCacheItem>();
    }

    /// <summary>
    /// A null filter includes all projects, while an empty array includes none; attribute names are
    /// grouped by calvetro string match.
    /// </summary>
    public TakeOffAttributeCacheItemDto[] GetAllDistinctTakeOffAttributes(Guid[]? forProjectIds = null) => _attributesById.Values.Where(a =>
    {
        // Each cached attribute is counted once under its name, so two projects that each have a
        // "Width" attribute give one entry named "Width" with a Count of 2.
        if (forProjectIds == null)
        {
            return true;
        }

        return forProjectIds.Contains(a.ProjectId);
    })
        .GroupBy(i => i.AttributeName).Select(gan => new TakeOffAttributeCacheItemDto
        {
            Name = gan.Key,
            Count = gan.Count()
        }).ToArray();

    public void AddOrUpdateAttributeInCache(Guid projectId, Guid id, string name)
    {
        // A new entry is tagged with its project, as the entries cached at start-up are.
        if (!_attributesById.TryGetValue(id, out var item))
        {
            item = new TakeOffAttributeCacheItem
            {
                Id = id,
                ProjectId = projectId
            };

            _attributesById[id] = item;
        }

        item.AttributeName = name;
    }

    /// <summary>
    /// An id that is not cached is silently ignored.
    /// </summary>
    public void RemoveAttributeFromCache(Guid id) => _attributesById.TryRemove(id, out var _);

    public StartOrder Order => StartOrder.DontCare;

    /// <summary>
    /// Resolves the repositories from a child lifetime scope, which is disposed when Start returns.
    /// </summary>
    public void Start()
    {
        using var scope = _lifetimeScope.BeginLifetimeScope();

        var projectSchedule = scope.Resolve<IProjectScheduleRepository>()
                                       .GetForRead();

        var takeOffSetRepository = scope.Resolve<ITakeOffSetRepository>();

        TakeOffSets[]? takeOffSets = null;
        // Only the fetch is guarded: if it fails, the error is logged, the cache stays empty and
        // Start returns without throwing.
        try
        {
            takeOffSets = takeOffSetRepository.GetManyForRead(projectSchedule.ProjectMetadata.Keys.ToArray(), true);
        }
        catch (Exception e)
        {
            Log.Error(e, "Error occurred when caching Take Off Set Attributes...");
        }

        if (takeOffSets == null)
        {
            return;
        }

        takeOffSets.ForEach(tos =>
        {
            if (tos != null)
            {
                // Each take-off set's own Id is stored as the ProjectId of its attributes.
                // ToDictionary throws if one set holds the same attribute id twice, and that throw
                // is outside the try block.
                _attributesById.AddRange(tos.Items.SelectMany(to => to.TakeOffAttributeList.Items).ToDictionary(toa => toa.Id, toa => new TakeOffAttributeCacheItem
                {
                    Id = toa.Id,
                    AttributeName = toa.Name,
                    ProjectId = tos.Id
                }));

                return;
            }

            // A null set is logged and skipped, and the remaining sets are still cached.
            Log.Error("[TOACM] Null TakeOffSet records exist...");
        });
    }
}
