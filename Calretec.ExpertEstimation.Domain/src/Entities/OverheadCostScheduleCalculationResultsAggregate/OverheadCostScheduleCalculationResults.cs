/*
 * Holds the calculated results of a project's overhead cost schedule: the totals, the resource and
 * matrix item usage, the per-carbon-factor totals, and a per-item result for each schedule item,
 * stored as shards keyed by id. Every item enters through the explicit AddShard, which rejects any
 * shard that is not an item result. Both the items constructor and ReplaceItemResults go through
 * AddShard. ItemsById is created lazily and is sized from ShardTypesById, which the
 * deserialization constructor can supply. GetConcurrentDictionaryOfShardsById hands a concurrent
 * copy of the items to callers of IShardOwner.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate
{
	[ProtoContract( Surrogate = typeof( OverheadCostScheduleCalculationResultsSurrogate ) )]
	public class OverheadCostScheduleCalculationResults
		: CalculatedAggregateWithinAProject
			, IOverheadCostScheduleCalculationResults
			, IAccumulateResourceUsage
			, IAccumulateMatrixItemUsage
			, IGetPersisted
			, IShardOwner<IOverheadCostScheduleItemCalculationResult>
			, IShardOwner
	{
		#region Fields
		/// <summary>
		/// Maps each shard id to its serializable type. The deserialization constructor replaces it
		/// when given a non-null map, and its count sets the initial capacity of ItemsById.
		/// </summary>
		public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

		/// <summary>
		/// Backing field for ItemsById, created on first access.
		/// </summary>
		private IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> _itemsById;
		#endregion

		#region ctor
		public OverheadCostScheduleCalculationResults()
		{
			// ResourceUsage and MatrixItemUsage are get-only and are not assigned here, so they
			// stay null on this path.
			CarbonFactorTotals = new Dictionary<Guid, decimal>();
		}

		public OverheadCostScheduleCalculationResults(Guid projectId)
			: base( projectId )
		{
			ResourceUsage = new ResourceUsage();
			MatrixItemUsage = new MatrixItemUsage();
			CarbonFactorTotals = new Dictionary<Guid, decimal>();
		}

		/// <summary>
		/// ResourceUsage, MatrixItemUsage and CarbonFactorTotals start empty; a null sequence
		/// returns early, otherwise each item goes through AddShard for type checking.
		/// </summary>
		public OverheadCostScheduleCalculationResults(Guid projectId, IEnumerable<IOverheadCostScheduleItemCalculationResult> items) : this(projectId)
		{
			if (items == null)
			{
				return;
			}

			foreach (var item in items)
			{
				( (IShardOwner)this ).AddShard( item );
			}
		}

		public void ExecuteAfterLoad()
		{
		}
		#endregion

		#region Methods
		IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
		{
			// Concurrency level is the processor count, and the initial capacity is the current
			// item count. TryAdd cannot meet a repeated key because the source is itself keyed by
			// id.
			var returnValue = new ConcurrentDictionary<Guid, IShard>( Environment.ProcessorCount,
				ItemsById.Count );

			foreach( KeyValuePair<Guid , IOverheadCostScheduleItemCalculationResult> item in ItemsById )
			{
				returnValue.TryAdd( item.Key, item.Value );
			}

			return returnValue;
		}

		void IShardOwner.AddShard( IShard shard )
		{
			var overheadCostScheduleItemCalculationResult = shard as IOverheadCostScheduleItemCalculationResult;
			// The as-cast yields null for a shard of another type. It also yields null for a null
			// shard, and then shard.GetType() throws NullReferenceException instead of
			// InvalidShardTypeException.
			if( overheadCostScheduleItemCalculationResult == null )
			{
				throw new InvalidShardTypeException( shard.GetType().Name, nameof( IOverheadCostScheduleItemCalculationResult ) );
			}

			// Dictionary.Add throws ArgumentException on an id that is already present, so
			// duplicate ids abort the load.
			ItemsById.Add( shard.Id, overheadCostScheduleItemCalculationResult );
		}

		public void ReplaceItemResults( IEnumerable<IOverheadCostScheduleItemCalculationResult> newResults )
		{
			// The items are cleared before the new ones are validated, so if a later result fails
			// AddShard, ItemsById keeps only the results added before the failure.
			ItemsById.Clear();
			foreach (var newResult in newResults)
			{
				( (IShardOwner)this ).AddShard( newResult );
			}
		}
		#endregion

		#region Properties
		public decimal? Total { get; set; }
		public ResourceUsage ResourceUsage { get; }
		public MatrixItemUsage MatrixItemUsage { get; }
		public decimal? AnticipatedTotal { get; set; }
		public IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; private set; }

		public void SetCarbonFactorTotals(IDictionary<Guid, decimal> carbonFactorUsage)
		{
			// Dictionary<Guid, decimal> implements IReadOnlyDictionary, so a plain dictionary is
			// stored by reference rather than copied, and later changes by the caller show
			// through. A null argument fails the test and then throws ArgumentNullException in the
			// copy constructor.
			if( carbonFactorUsage is IReadOnlyDictionary<Guid, decimal> readOnlyCarbonFactorTotals )
			{
				CarbonFactorTotals = readOnlyCarbonFactorTotals;
			}
			else
			{
				CarbonFactorTotals = new Dictionary<Guid, decimal>( carbonFactorUsage );
			}
		}

		/// <summary>
		/// Excluded from protobuf, because the items travel as shards described by ShardTypesById.
		/// </summary>
		[ProtoIgnore]
		public IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> ItemsById => _itemsById ?? ( _itemsById = new Dictionary<Guid, IOverheadCostScheduleItemCalculationResult>( ShardTypesById.Count ) );
		#endregion

		#region ctor (for deserialization)
		/// <summary>
		/// carbonFactorUsage is stored as given, including null. A null shardTypesById keeps the
		/// empty default map.
		/// </summary>
		public OverheadCostScheduleCalculationResults(Guid projectId
			, decimal? total
			, ResourceUsage resourceUsage
			, MatrixItemUsage matrixItemUsage
			, Dictionary<Guid, decimal> carbonFactorUsage
			, decimal? anticipatedTotal
			, DateTimeOffset? lastCalculated
			, IDictionary<Guid, SerializableType> shardTypesById) : base( projectId, lastCalculated )
		{
			Total = total;
			ResourceUsage = resourceUsage;
			MatrixItemUsage = matrixItemUsage;
			CarbonFactorTotals = carbonFactorUsage;
			AnticipatedTotal = anticipatedTotal;
			if (shardTypesById != null)
			{
				ShardTypesById = shardTypesById;
			}
		}

		#endregion
	}
}
