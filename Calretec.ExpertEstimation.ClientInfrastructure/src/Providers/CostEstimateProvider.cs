/*
 * Serves cost-estimate data models to the client by fetching them from the cost-estimate query
 * service, and keeps schedule-item and group-resource estimates in one Guid-keyed concurrent
 * cache. Load fills that cache in bulk with direct and overhead schedule estimates and reports
 * Loading and Loaded over the client event broker, while Clear empties it and reports NotLoaded.
 * The direct, overhead and group-resource getters go through GetCostEstimate, which reads the
 * cache first and stores what it fetches. Matrix, quotation and subcontractor lookups go to the
 * service on every call. The message handlers evict the entries a message names, so the next
 * getter call refetches them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers;

public class CostEstimateProvider :
    ICostEstimateProvider,
    IHandle<DirectCostScheduleItemCostEstimateUpdatedClientMessage>,
    IHandle<DirectCostScheduleItemRowsRemovedClientMessage>,
    IHandle<OverheadCostScheduleItemCostEstimateUpdatedClientMessage>,
    IHandle<OverheadCostScheduleItemRowsRemovedClientMessage>,
    IHandle<GroupResourceCostEstimatesUpdatedClientMessage>,
    IHandle<ResourceModelsRemovedClientMessage>,
    IHandle<CostEstimateGlobalDefinesUpdatedMessage>
{
    private readonly CostEstimateDataModel.GenericFactory _costEstimateDataModelFactory;
    private readonly CostScheduleCostEstimateDataModel.Factory _costScheduleCostEstimateDataModelFactory;
    private readonly GroupResourceCostEstimateDataModel.Factory _groupResourceCostEstimateDataModelFactory;
    private readonly ICostEstimateQueryService _costEstimateQueryService;
    private readonly IClientEventBroker _clientEventBroker;
    /// <summary>
    /// Holds direct, overhead and group-resource estimates under one key space, keyed by schedule
    /// item id or group resource id, so an id from any of these sources evicts or overwrites
    /// whatever is stored under it.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ICostEstimateDataModel> _cachedCostEstimates;
    /// <summary>
    /// Fixed at construction from CommonConstants.DisableCache. When false, GetCostEstimate never
    /// reads or writes the cache, and Load fetches nothing.
    /// </summary>
    private readonly bool _enableCache;

    /// <summary>
    /// Reported through IsLoaded. Load sets it to true and Clear sets it to false; no other method
    /// changes it.
    /// </summary>
    private bool _isLoaded;

    
    public CostEstimateProvider(CostEstimateDataModel.GenericFactory costEstimateDataModelFactory,
        CostScheduleCostEstimateDataModel.Factory costScheduleCostEstimateDataModelFactory,
        GroupResourceCostEstimateDataModel.Factory groupResourceCostEstimateDataModelFactory,
        ICostEstimateQueryService costEstimateQueryService,
        IClientEventBroker clientEventBroker)
    {
        _enableCache = !CommonConstants.DisableCache;
        _costEstimateDataModelFactory = costEstimateDataModelFactory;
        _costScheduleCostEstimateDataModelFactory = costScheduleCostEstimateDataModelFactory;
        _groupResourceCostEstimateDataModelFactory = groupResourceCostEstimateDataModelFactory;
        _costEstimateQueryService = costEstimateQueryService;
        _clientEventBroker = clientEventBroker;
        _cachedCostEstimates = new();
    }

    public bool IsLoaded => _isLoaded;


    private void RemoveStaleCostEstimateRecord(IEnumerable<Guid>? parentEntityIds)
    {
        // Lets a handler pass a message whose id list is null without any check. An empty list
        // simply removes nothing.
        if (parentEntityIds == null) return;
        
        foreach (var id in parentEntityIds)
        {
            // An id that is not cached is only logged at verbose level and is not an error,
            // because messages can name items that were never fetched or were already evicted.
            if (!_cachedCostEstimates.TryRemove(id, out _))
            {
                Log.Verbose("[CostEstimateProvider][RemoveStaleCostEstimateRecord] No cost estimate found in " +
                            "cache for Id {id}", id);
            }
        }
        return;
    }

    public void Clear()
    {
        // The cache is emptied first, so any getter call after this point goes back to the query
        // service until Load runs again.
        _cachedCostEstimates.Clear();
        _clientEventBroker.PublishClientMessage(new CostEstimateProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus.NotLoaded));
        _isLoaded = false;
    }

    public void Load(CancellationToken cancelToken)
    {
        // With caching off there is nothing to preload, so the provider reports Loaded at once
        // without calling the service.
        if (!_enableCache)
        {
            _isLoaded = true;
            _clientEventBroker.PublishClientMessage(new CostEstimateProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus.Loaded));
            return;
        }
        
        _clientEventBroker.PublishClientMessage(new CostEstimateProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus.Loading));

        // Makes one bulk request for every direct schedule item estimate and wraps each DTO with
        // the schedule factory, keyed by item id, before merging the result into the cache.
        var directCostScheduleCostEstimates = _costEstimateQueryService.GetDirectCostScheduleCostEstimates(new GetDirectCostScheduleCostEstimatesRequest()).ScheduelItemCostEstimates.CostEstimateByItemId
            .ToDictionaryWithCapacity(k => k.Key, v => (ICostEstimateDataModel)_costScheduleCostEstimateDataModelFactory(v.Value));

        _cachedCostEstimates.AddRange(directCostScheduleCostEstimates);

        // Overhead estimates use the same schedule factory and the same cache as the direct ones,
        // so a direct item and an overhead item sharing an id would map to one entry.
        var overheadCostScheduleCostEstimates = _costEstimateQueryService.GetOverheadCostScheduleCostEstimates(new GetOverheadCostScheduleCostEstimatesRequest())
            .ScheduleCostEstimates.CostEstimateByItemId.ToDictionaryWithCapacity(k => k.Key, v => (ICostEstimateDataModel)_costScheduleCostEstimateDataModelFactory(v.Value));

        _cachedCostEstimates.AddRange(overheadCostScheduleCostEstimates);

        _clientEventBroker.PublishClientMessage(new CostEstimateProviderLoadedStatusChangedClientMessage(ProviderLoadedStatus.Loaded));
        _isLoaded = true;
    }

    public ICostEstimateDataModel GetDirectCostEstimateDataModel(Guid directCostScheduleItemId,
        bool bypassCache = false)
    {
        // Only the fetch step differs between the direct and overhead getters. GetCostEstimate
        // runs this lambda only on a cache miss, on a bypass, or when caching is off.
        return GetCostEstimate(directCostScheduleItemId,
            () => LoadScheduleItemCostEstimate<GetDirectCostScheduleItemCostEstimateRequest, GetDirectCostScheduleItemCostEstimateResponse>(directCostScheduleItemId,
                _costEstimateQueryService.GetDirectCostScheduleItemCostEstimate),
            bypassCache);
    }

    public ICostEstimateDataModel GetOverheadCostEstimateDataModel(Guid overheadCostScheduleItemId,
        bool bypassCache= false)
    {
        return GetCostEstimate(overheadCostScheduleItemId,
            () => LoadScheduleItemCostEstimate<GetOverheadCostScheduleItemCostEstimateRequest,
            GetOverheadCostScheduleItemCostEstimateResponse>(overheadCostScheduleItemId, 
                _costEstimateQueryService.GetOverheadCostScheduleItemCostEstimate),
            bypassCache);
    }

    public ICostEstimateDataModel GetGroupResourceCostEstimateDataModel(Guid groupResourceItemId, bool bypassCache = false)
    {
       // Group-resource estimates share the cache with schedule items but are built with their own
       // factory from the GroupResourceCostEstimate part of the response.
       return GetCostEstimate(groupResourceItemId, () =>
       {
            var request = new GetGroupResourceCostEstimateRequest { GroupResourceId = groupResourceItemId };
            var response = _costEstimateQueryService.GetGroupResourceCostEstimate(request);
            return _groupResourceCostEstimateDataModelFactory(response.GroupResourceCostEstimate);
       }, bypassCache);
   }

    /// <summary>
    /// Serves the result from the cache when it can. Otherwise it runs the query, and when caching
    /// is on it stores the fresh result. For example, when bypassCache is true and id X is already
    /// cached, the query runs and its result replaces the old entry for X, so a bypass also
    /// refreshes the cache.
    /// </summary>
    private ICostEstimateDataModel GetCostEstimate(Guid id, Func<ICostEstimateDataModel> query, bool bypassCache = false)
    {
        if (_enableCache && !bypassCache)
        {
            if (_cachedCostEstimates.ContainsKey(id)) return _cachedCostEstimates[id];
        }

        var result = query();

        // Caching is off, so the result is returned without being stored, and every call reaches
        // the service.
        if (!_enableCache) return result;

        // The indexer assignment adds the entry or overwrites it, and the assignment expression
        // returns the value it stored.
        return _cachedCostEstimates[id] = result;
    }

    /// <summary>
    /// The new() constraint lets the request be built generically, and the request interface
    /// exposes ScheduleItemId, so the direct and overhead request and response pairs share this
    /// single path into the schedule factory.
    /// </summary>
    private ICostEstimateDataModel LoadScheduleItemCostEstimate<TRequest, TResponse>(Guid scheduleItemId,
        Func<TRequest, TResponse> query)
        where TResponse : IGetScheduleItemCostEstimateResponse
        where TRequest : IGetScheduleItemCostEstimateRequest, new()
    {
        var request = new TRequest { ScheduleItemId = scheduleItemId };
        var response = query(request);
        return _costScheduleCostEstimateDataModelFactory(response.ScheduleItemCostEstimate);
    }
    

    /// <summary>
    /// This and the other comparison and matrix lookups below bypass the cache. Each call goes to
    /// the service and wraps the returned DTO with the generic data-model factory.
    /// </summary>
    public ICostEstimateDataModel GetMatrixTemplateCostEstimate(Guid matrixId, Guid matrixTemplateId)
    {
        var request = new GetMatrixTemplateCostEstimateRequest
        {
            MatrixCostEstimateTemplateId = matrixTemplateId,
            MatrixId = matrixId
        };
        var response = _costEstimateQueryService.GetMatrixTemplateCostEstimate(request);
        return _costEstimateDataModelFactory(response.CostEstimate);
    }

    public ICostEstimateDataModel GetQuotationCostEstimate(Guid quotationComparisonId, Guid quoterId)
    {
        var request = new GetQuotationCostEstimateRequest
        {
            QuoterId = quoterId,
            QuotationComparisonId = quotationComparisonId
        };

        var response = _costEstimateQueryService.GetQuotationCostEstimate(request);
        return _costEstimateDataModelFactory(response.CostEstimate);
    }

    public ICostEstimateDataModel GetSubcontractorComparisonCostEstimate(Guid subcontractorComparisonId, Guid subcontractorId)
    {
        var request = new GetSubcontractorComparisonCostEstimateRequest
        {
            SubcontractorComparisonId = subcontractorComparisonId, SubcontractorId = subcontractorId
        };

        var response = _costEstimateQueryService.GetSubcontractorComparisonCostEstimate(request);
        return _costEstimateDataModelFactory(response.CostEstimate);
    }

    public ICostEstimateDataModel GetSubcontractorItemCostEstimate(Guid comparisonId, Guid subcontractorId, Guid id)
    {
        var request = new GetSubcontractorItemCostEstimateRequest
        {
            SubcontractorComparisonId = comparisonId,
            SubcontractorId = subcontractorId,
            SubcontractorItemId = id
        };
        var result = _costEstimateQueryService.GetSubcontractorItemCostEstimate(request);

        return _costEstimateDataModelFactory(result.CostEstimate);
    }


    /// <summary>
    /// The quotationId argument is sent as the request's QuoterId. The managed define list is
    /// returned exactly as the service gives it, without any wrapping model.
    /// </summary>
    public ManagedDefineListDto GetManagedDefinesForQuotationCostEstimate(Guid quotationComparisonId, Guid quotationId)
    {
        var request = new GetManagedDefinesForQuotationCostEstimateRequest
        {
            QuotationComparisonId = quotationComparisonId,
            QuoterId = quotationId
        };

        var response = _costEstimateQueryService.GetManagedDefinesForQuotationCostEstimate(request);
        return response.ManagedDefines;
    }

    /// <summary>
    /// The summary getters make no use of the cache and wrap each service response in a new
    /// CostEstimateSummaryModel.
    /// </summary>
    public CostEstimateSummaryModel GetQuotationCostEstimateSummary(Guid comparisonId, Guid quoterId)
    {
        var request = new GetQuotationCostEstimateSummaryRequest
        {
            QuotationComparisonId = comparisonId,
            QuoterId = quoterId
        };

        var response = _costEstimateQueryService.GetQuotationCostEstimateSummary(request);
        return new CostEstimateSummaryModel(response.CostEstimateSummary);
    }

    public CostEstimateSummaryModel GetSubcontractorCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId)
    {
        var request = new GetSubcontractorCostEstimateSummaryRequest
        {
            SubcontractorComparisonId = subcontractorComparisonId,
            SubcontractorId = subcontractorId
        };
        var response = _costEstimateQueryService.GetSubcontractorCostEstimateSummary(request);
        return new CostEstimateSummaryModel(response.CostEstimateSummary);
    }

    public CostEstimateSummaryModel GetSubcontractorItemCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId, Guid scheduleItemId)
    {
        var request = new GetSubcontractorItemCostEstimateSummaryRequest
        {
            SubcontractorComparisonId = subcontractorComparisonId,
            SubcontractorId = subcontractorId,
            ScheduleItemId = scheduleItemId
        };

        var response = _costEstimateQueryService.GetSubcontractorItemCostEstimateSummary(request);
        return new CostEstimateSummaryModel(response.CostEstimateSummary);
    }

    /// <summary>
    /// After this eviction, the next GetDirectCostEstimateDataModel call for each listed item
    /// fetches the updated estimate instead of returning the old one.
    /// </summary>
    public void Handle(DirectCostScheduleItemCostEstimateUpdatedClientMessage message)
    {
        RemoveStaleCostEstimateRecord(message.ItemIds);
    }

    /// <summary>
    /// Drops the entries for removed rows so the cache does not keep estimates for items that no
    /// longer exist.
    /// </summary>
    public void Handle(DirectCostScheduleItemRowsRemovedClientMessage message)
    {
        RemoveStaleCostEstimateRecord(message.Ids);
    }

    public void Handle(OverheadCostScheduleItemCostEstimateUpdatedClientMessage message)
    {
        RemoveStaleCostEstimateRecord(message.ItemIds);
    }

    public void Handle(OverheadCostScheduleItemRowsRemovedClientMessage message)
    {
        RemoveStaleCostEstimateRecord(message.Ids);
    }

    /// <summary>
    /// Evicts the group resources whose estimates changed. They are refetched only when a caller
    /// next asks for them.
    /// </summary>
    public void Handle(GroupResourceCostEstimatesUpdatedClientMessage message)
    {
        RemoveStaleCostEstimateRecord(message.UpdatedGroupResourceIds);
    }

    public void Handle(ResourceModelsRemovedClientMessage message)
    {
        // Removed resource ids go through the same eviction as schedule items, because the cache
        // keeps every kind of estimate in one dictionary.
        RemoveStaleCostEstimateRecord(message.RemovedIds);
    }

    public void Handle(CostEstimateGlobalDefinesUpdatedMessage message)
    {
        // Evicts only the item ids that the global-defines message lists. Entries whose ids the
        // message does not list stay cached.
        RemoveStaleCostEstimateRecord(message.UpdatedItemIds);
    }
}
