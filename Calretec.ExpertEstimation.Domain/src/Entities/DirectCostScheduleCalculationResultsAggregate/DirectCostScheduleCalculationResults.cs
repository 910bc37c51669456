/*
 * Holds a project's direct cost schedule calculation results: totals, carbon factor totals,
 * resource and matrix item usage, and the per-item results keyed by item id. Item results are
 * stored as shards. AddShard checks each shard's type and adds it by Id, ReplaceItemResults clears
 * the items and refills them, and GetConcurrentDictionaryOfShardsById hands out a concurrent copy.
 * ShardTypesById is used here only to size the lazily created item dictionary, and the totals are
 * plain settable values that this class does not compute.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate
{
	/// <summary>
	/// The constructors set different fields: the project id and items constructors create
	/// ResourceUsage and MatrixItemUsage, which the deserialization constructor leaves null.
	/// </summary>
	[ProtoContract(Surrogate = typeof(Surrogates.DirectCostScheduleCalculationResultsSurrogate))]
	public class DirectCostScheduleCalculationResults : CalculatedAggregateWithinAProject,
		IDirectCostScheduleCalculationResults,
		IAccumulateResourceUsage,
		IAccumulateMatrixItemUsage,
		IShardOwner<IDirectCostScheduleItemCalculationResult>
	{
		/// <summary>
		/// Its count presizes ItemsById when that dictionary is first created; the JSON constructor
		/// replaces this whole instance with the one passed in.
		/// </summary>
		public IDictionary<Guid, SerializableType> ShardTypesById { get; } = new Dictionary<Guid, SerializableType>();

		/// <summary>
		/// Only set once ItemsById is first accessed; the ItemsById getter handles instantiation.
		/// </summary>
		private IDictionary<Guid, IDirectCostScheduleItemCalculationResult> _itemsById = default;

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		public DirectCostScheduleCalculationResults()
		{
			// Set here so that CarbonFactorTotals reads as empty, not null, before any totals are
			// assigned.
			CarbonFactorTotals = new Dictionary<Guid, decimal>();
		}

		public DirectCostScheduleCalculationResults(Guid projectId) : base(projectId)
		{
			ResourceUsage = new ResourceUsage();
			MatrixItemUsage = new MatrixItemUsage();
			CarbonFactorTotals = new Dictionary<Guid, decimal>();
		}

		/// <summary>
		/// Chains to the project id constructor first, so the usage objects and carbon totals exist
		/// before any items are added. A null items sequence gives an empty result set, and two
		/// items with the same Id make Dictionary.Add throw ArgumentException.
		/// </summary>
		public DirectCostScheduleCalculationResults(Guid projectId, IEnumerable<IDirectCostScheduleItemCalculationResult> items) : this(projectId)
		{
			if (items is not null)
			{
				foreach (var item in items)
					((IShardOwner)this).AddShard(item);
			}
		}

		/// <summary>
		/// Takes every stored value as given, including the usage objects and the carbon totals
		/// dictionary, with no defaults put in their place.
		/// </summary>
		[JsonConstructor]
		public DirectCostScheduleCalculationResults(Guid projectId,
			decimal provisionalSumTotal,
			decimal total,
			decimal hiddenTotal,
			decimal anticipatedTotal,
			ResourceUsage resourceUsage,
			MatrixItemUsage matrixItemUsage,
			Dictionary<Guid, decimal> carbonFactorTotals,
			DateTimeOffset? lastCalculated,
			IDictionary<Guid, SerializableType> shardTypesById) : base(projectId, lastCalculated)
		{

			ProvisionalSumTotal = provisionalSumTotal;
			Total = total;
			HiddenTotal = hiddenTotal;
			ResourceUsage = resourceUsage;
			MatrixItemUsage = matrixItemUsage;
			CarbonFactorTotals = carbonFactorTotals;
			AnticipatedTotal = anticipatedTotal;
			ShardTypesById = shardTypesById;
		}

		IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
		{
			// Copies the items into a new ConcurrentDictionary sized to the current count, with a
			// concurrency level equal to the processor count. TryAdd cannot fail because the keys
			// come from a dictionary. Later changes to ItemsById do not show in the returned copy.
			var shardsById = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
			foreach (var kvp in ItemsById)
				shardsById.TryAdd(kvp.Key, kvp.Value);

			return shardsById;
		}

		void IShardOwner.AddShard(IShard shard)
		{
			// Rejects any shard that is not an item calculation result, reporting both type names,
			// before the dictionary is touched.
			if (shard is not IDirectCostScheduleItemCalculationResult item)
				throw new InvalidShardTypeException(shard.GetType().Name, nameof(IDirectCostScheduleItemCalculationResult));

			ItemsById.Add(item.Id, item);
		}
		public void ExecuteAfterLoad()
		{
		}

		/// <summary>
		/// Clears first, so the result holds only the new items. If an item fails to add, the items
		/// added before it stay and the rest are not added.
		/// </summary>
		public void ReplaceItemResults(IEnumerable<IDirectCostScheduleItemCalculationResult> newResults)
		{
			ItemsById.Clear();
			foreach (var item in newResults)
				((IShardOwner)this).AddShard(item);
		}

		public decimal ProvisionalSumTotal { get; set; }

		public decimal Total { get; set; }

		/// <summary>
		/// TotalExcludingHidden subtracts this from Total: a Total of 1000 with a HiddenTotal of
		/// 150 gives 850.
		/// </summary>
		public decimal HiddenTotal { get; set; }

		/// <summary>
		/// Get combined totals for use with business logic decisions on passed entity types.
		/// </summary>
		public decimal TotalExcludingHidden => Total - HiddenTotal;

		public decimal AnticipatedTotal { get; set; }

		public IReadOnlyDictionary<Guid, decimal> CarbonFactorTotals { get; private set; }

		public ResourceUsage ResourceUsage { get; }

		public MatrixItemUsage MatrixItemUsage { get; }

		/// <summary>
		/// Created lazily on first read with capacity ShardTypesById.Count; ProtoIgnore leaves it
		/// out of protobuf serialization.
		/// </summary>
		[ProtoIgnore]
		public IDictionary<Guid, IDirectCostScheduleItemCalculationResult> ItemsById => _itemsById ?? (_itemsById = new Dictionary<Guid, IDirectCostScheduleItemCalculationResult>(ShardTypesById.Count));

		/// <summary>
		/// Used to convert the object created by usage accumulation into a list of totals
		/// </summary>
		/// <param name="carbonFactorUsage"></param>
		public void SetCarbonFactorTotals(IDictionary<Guid, decimal> carbonFactorUsage)
		{
			// A Dictionary argument also implements IReadOnlyDictionary, so it is stored as the
			// same instance and later changes by the caller show through. Other dictionaries are
			// copied. A null argument reaches the Dictionary copy constructor, which throws
			// ArgumentNullException.
			if (carbonFactorUsage is IReadOnlyDictionary<Guid, decimal> usage)
			{
				CarbonFactorTotals = usage;
			}
			else
			{
				CarbonFactorTotals = new Dictionary<Guid, decimal>(carbonFactorUsage);
			}
		}
	}
}
