/*
 * Models calculated code flow results for a project as a sharded aggregate: CodeFlowResults owns
 * one CodeFlowCodeSetResult shard per code set, keyed by the shard's own Id, and each shard holds
 * a list of daily results. A daily result ties a period end date and number to a code and schedule
 * item, carries income and claim income, and holds per-resource-type results whose two
 * dictionaries map resource ids to a value and a cost value. Shards enter the owner through the
 * explicit IShardOwner.AddShard, whether from the constructor or SetCodeFlowResults, and the owner
 * hands out copies of its shard map for concurrent reading. Protobuf serialization goes through
 * the surrogate type named in each ProtoContract, while JSON uses the short JsonProperty names.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;

using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;

[ProtoContract(Surrogate = typeof(CodeFlowCodeSetResultSurrogate))]
public class CodeFlowCodeSetResult : Entity, ICodeFlowCodeSetResult, IShard
{
    public CodeFlowCodeSetResult()
    {
        DailyResults = new List<ICodeFlowDailyResult>();
    }

    public CodeFlowCodeSetResult(Guid id) : base(id)
    {
        DailyResults = new List<ICodeFlowDailyResult>();
    }

    [JsonConstructor]
    public CodeFlowCodeSetResult(Guid id, ICollection<ICodeFlowDailyResult> dailyResults) : base(id)
    {
        // The JSON constructor stores the passed collection as it is, so a null argument leaves
        // DailyResults null rather than empty, unlike the other two constructors.
        DailyResults = dailyResults;
    }

    /// <summary>
    /// The short name "DR" is the key in serialized JSON; renaming it would stop JSON written with
    /// the old name from binding to this property.
    /// </summary>
    [JsonProperty("DR")]
    public ICollection<ICodeFlowDailyResult> DailyResults { get; private set; }
}

#region CodeFlowDailyResult

[ProtoContract(Surrogate = typeof(CodeFlowDailyResultSurrogate))]
public class CodeFlowDailyResult : ICodeFlowDailyResult
{
    public delegate CodeFlowDailyResult Factory(DateTime periodEndDate, int periodNumber, Guid codeId, Guid scheduleItemId,
        ICollection<ICodeFlowScheduleItemResourceTypeDailyResult> resourceTypeDailyResultByResourceType, decimal income, decimal claimIncome);

    public CodeFlowDailyResult()
    {
        ResourceTypeDailyResultByResourceType = new List<ICodeFlowScheduleItemResourceTypeDailyResult>();
    }

    /// <summary>
    /// Income and ClaimIncome stay at zero and the resource-type list starts empty; only the full
    /// constructor sets the amounts, and both stay settable afterwards.
    /// </summary>
    public CodeFlowDailyResult(DateTime periodEndDate, int periodNumber, Guid codeId, Guid scheduleItemId)
    {
        PeriodEndDate = periodEndDate;
        PeriodNumber = periodNumber;
        CodeId = codeId;
        ScheduleItemId = scheduleItemId;
        ResourceTypeDailyResultByResourceType = new List<ICodeFlowScheduleItemResourceTypeDailyResult>();
    }

    [JsonConstructor]
    public CodeFlowDailyResult(DateTime periodEndDate, int periodNumber, Guid codeId, Guid scheduleItemId,
        ICollection<ICodeFlowScheduleItemResourceTypeDailyResult> resourceTypeDailyResultByResourceType, decimal income, decimal claimIncome)
    {
        PeriodEndDate = periodEndDate;
        PeriodNumber = periodNumber;
        CodeId = codeId;
        ScheduleItemId = scheduleItemId;
        ResourceTypeDailyResultByResourceType = resourceTypeDailyResultByResourceType;
        Income = income;
        ClaimIncome = claimIncome;
    }

    [JsonProperty("PED")]
    public DateTime PeriodEndDate { get; }

    [JsonProperty("PN")]
    public int PeriodNumber { get; }

    [JsonProperty("CID")]
    public Guid CodeId { get; }

    [JsonProperty("SID")]
    public Guid ScheduleItemId { get; }

    /// <summary>
    /// Despite the ByResourceType name this is a plain collection, not a map; nothing here prevents
    /// two entries for the same ResourceType, so lookups have to search it.
    /// </summary>
    [JsonProperty("RTDRRT")]
    public ICollection<ICodeFlowScheduleItemResourceTypeDailyResult> ResourceTypeDailyResultByResourceType { get; private set; }

    /// <summary>
    /// Income and ClaimIncome are the only settable members, so amounts can change after
    /// construction while the date, period number and ids stay fixed.
    /// </summary>
    [JsonProperty("I")]
    public decimal Income { get; set; }

    [JsonProperty("AI")]
    public decimal ClaimIncome { get; set; }
}

#endregion CodeFlowDailyResult

#region Resource type daily result

[ProtoContract(Surrogate = typeof(CodeFlowScheduleItemResourceTypeDailyResultSurrogate))]
public class CodeFlowScheduleItemResourceTypeDailyResult : ICodeFlowScheduleItemResourceTypeDailyResult
{
    public delegate CodeFlowScheduleItemResourceTypeDailyResult Factory(ResourceType resourceType, IDictionary<Guid, decimal> resourceValueByResourceId, IDictionary<Guid, decimal> costResourceValueByResourceId);
    public CodeFlowScheduleItemResourceTypeDailyResult()
    {
        ResourceValueByResourceId = new Dictionary<Guid, decimal>();
        CostResourceValueByResourceId = new Dictionary<Guid, decimal>();
    }

    public CodeFlowScheduleItemResourceTypeDailyResult(ResourceType resourceType)
    {
        ResourceType = resourceType;
        ResourceValueByResourceId = new Dictionary<Guid, decimal>();
        CostResourceValueByResourceId = new Dictionary<Guid, decimal>();
    }

    [JsonConstructor]
    public CodeFlowScheduleItemResourceTypeDailyResult(ResourceType resourceType, IDictionary<Guid, decimal> resourceValueByResourceId,
        IDictionary<Guid, decimal> costResourceValueByResourceId)
    {
        ResourceType = resourceType;
        ResourceValueByResourceId = resourceValueByResourceId;
        CostResourceValueByResourceId = costResourceValueByResourceId;
    }


    [JsonProperty("RT")]
    public ResourceType ResourceType { get; }


    /// <summary>
    /// Values and cost values are held in separate maps keyed by resource id, so a resource can
    /// appear in one and not in the other.
    /// </summary>
    [JsonProperty("RVRI")]
    public IDictionary<Guid, decimal> ResourceValueByResourceId { get; private set; }

    [JsonProperty("CRVRI")]
    public IDictionary<Guid, decimal> CostResourceValueByResourceId { get; private set; }
}

#endregion Resource type daily result

#region CodeFlowResults

[ProtoContract(Surrogate = typeof(CodeFlowResultsSurrogate))]
public class CodeFlowResults : CalculatedAggregateWithinAProject, ICodeFlowResults, IShardOwner<ICodeFlowCodeSetResult>
{
    /// <summary>
    /// Stays null until ItemsById is first read; the getter then creates it with capacity
    /// ShardTypesById.Count, so 12 shard types give room for 12 entries before resizing.
    /// </summary>
    private IDictionary<Guid, ICodeFlowCodeSetResult>? _itemsById;

    public CodeFlowResults()
    {
        ShardTypesById = new Dictionary<Guid, SerializableType>();
    }

    public CodeFlowResults(Guid projectId) : base(projectId)
    {
    }

    public CodeFlowResults(Guid projectId, IEnumerable<CodeFlowCodeSetResult> codeSetResults,
        DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
    {
        // A null sequence yields an owner with no shards rather than an exception.
        if (codeSetResults is null)
            return;

        // Each result goes through AddShard, so it is keyed by its own Id and a repeated Id makes
        // Dictionary.Add throw ArgumentException.
        foreach (var codeSetResult in codeSetResults)
        {
            ((IShardOwner)this).AddShard(codeSetResult);
        }
    }

    public CodeFlowResults(Guid projectId, IDictionary<Guid, SerializableType> shardTypesById, DateTimeOffset? lastCalculated)
        : base(projectId, lastCalculated)
    {
        // Replaces the initializer's dictionary with the caller's instance; ItemsById stays empty
        // until shards are added.
        ShardTypesById = shardTypesById;
    }

    [ProtoIgnore]
    public IDictionary<Guid, ICodeFlowCodeSetResult> ItemsById { get => _itemsById ??= new Dictionary<Guid, ICodeFlowCodeSetResult>(ShardTypesById.Count); }


    public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();


    public void SetCodeFlowResults(IDictionary<Guid, ICodeFlowCodeSetResult> results)
    {
        // Clearing first makes this a full replacement, so no shard from an earlier call survives.
        ItemsById.Clear();

        // Each shard is keyed by its own Id, not by its key in results, and ShardChanged is raised
        // right after it is added; if AddShard throws partway, shards and facts before it remain.
        // A null results leaves the owner empty.
        results?.ForEach(r =>
        {
            ((IShardOwner)this).AddShard(r.Value);
            DomainFacts.Raise(new ShardChanged(r.Value));
        });
    }



    IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
    {
        // Returns a snapshot built with the processor count as concurrency level and the current
        // count as capacity; later changes to ItemsById don't show in it, and TryAdd can't fail
        // because the source keys are already unique.
        var dictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
        foreach (var codeSetResults in ItemsById)
            dictionary.TryAdd(codeSetResults.Key, codeSetResults.Value);

        return dictionary;
    }
    void IShardOwner.AddShard(IShard shard)
    {
        // Only ICodeFlowCodeSetResult shards are accepted; any other type throws
        // InvalidShardTypeException naming both the actual and the expected type.
        if (shard is not ICodeFlowCodeSetResult codeSetResults)
            throw new InvalidShardTypeException(shard.GetType().Name, nameof(ICodeFlowCodeSetResult));

        ItemsById.Add(codeSetResults.Id, codeSetResults);
    }

    public void ExecuteAfterLoad()
    {
    }
}

#endregion CodeFlowResults
