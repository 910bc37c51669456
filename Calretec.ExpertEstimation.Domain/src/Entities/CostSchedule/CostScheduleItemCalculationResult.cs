using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
	/// <summary>
	/// This is the base cost schedule item entity used in the calculated version of the logical business object.
	/// The name calculated is used to distinguish the class from its unconsumed/uncalculated version.
	/// </summary>
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.Entity" />
	/// <seealso cref="Calretec.ExpertEstimation.Domain.Entities.CostSchedule.Calculated.ICostScheduleItemCalculationResult" />
	public abstract class CostScheduleItemCalculationResult : Entity, ICostScheduleItemCalculationResult
	{
		/// <summary>
		/// Marked JsonIgnore, so this value is not written under a short key the way the other
		/// totals are. On reload it is restored only through the matching constructor parameter.
		/// </summary>
		[JsonIgnore]
		public decimal? AnticipatedPercentageDifference { get; set; }

		/// <summary>
		/// Also JsonIgnore and paired with AnticipatedPercentageDifference. It is restored through
		/// the JSON constructor rather than by property binding.
		/// </summary>
		[JsonIgnore]
		public decimal? ItemAnticipatedPercentageDifference { get; set; }

		/// <summary>
		/// Gets or sets the type of the item.
		/// </summary>
		/// <value>
		/// The type of the item.
		/// </value>
		[JsonProperty("IT")]
		public CostScheduleItemType ItemType { get; private set; }

		/// <summary>
		/// Gets or sets the state of the item.
		/// </summary>
		/// <value>
		/// The state of the item.
		/// </value>
		[JsonProperty("IS")]
		public CostScheduleItemState ItemState { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this cost schedule item is treated as a summation item.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is treated as a summation item; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty("SUM")]
		public bool IsSummation { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the user has entered a formula.
		/// </summary>
		/// <value>
		///   <c>true</c> if the user has entered a formula; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty("FOR")]
		public bool IsFormula { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CostScheduleItemCalculationResult"/> is effectively excluded.
		/// </summary>
		/// <value>
		///   <c>true</c> if effectively excluded; otherwise, <c>false</c>.
		/// </value>
		[JsonProperty("IEE")]
		public bool IsEffectivelyExcluded { get; set; }

		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		/// <value>
		/// The quantity.
		/// </value>
		[JsonProperty("Q")]
		public decimal? Quantity { get; set; }

		/// <summary>
		/// Gets or sets the estimated total.
		/// </summary>
		/// <value>
		/// The estimated total.
		/// </value>
		[JsonProperty("ET")]
		public decimal? EstimatedTotal { get; set; }

		/// <summary>
		/// Gets or sets the anticipated total.
		/// </summary>
		/// <value>
		/// The anticipated total.
		/// </value>
		[JsonProperty("AT")]
		public decimal? AnticipatedTotal { get; set; }

		/// <summary>
		/// Gets or sets the anticipated rate by summation item.
		/// </summary>
		/// <value>
		/// The anticipated rate by summation item.
		/// </value>
		[JsonProperty("SAT")]
		public decimal? ItemAnticipatedRate { get; set; }

		/// <summary>
		/// Gets or sets the anticipated total by summation item.
		/// </summary>
		/// <value>
		/// The anticipated total by summation item.
		/// </value>
		[JsonProperty("SAR")]
		public decimal? ItemAnticipatedTotal { get; set; }

		/// <summary>
		/// Gets or sets the anticipated rate.
		/// </summary>
		/// <value>
		/// The anticipated rate.
		/// </value>
		[JsonProperty("AR")]
		public decimal? AnticipatedRate { get; set; }

		/// <summary>
		/// Gets or sets the estimated total excluding resources with sell rates.
		/// </summary>
		/// <value>
		/// The estimated total excluding resources with sell rates.
		/// </value>
		[JsonProperty("ETERWSR")]
		public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }

		/// <summary>
		/// Gets or sets the estimated rate or formula.
		/// </summary>
		/// <value>
		/// The estimated rate or formula.
		/// </value>
		[JsonProperty("ER")]
		public decimal? EstimatedRate { get; set; }

		/// <summary>
		/// Gets or sets the resource type totals.
		/// </summary>
		/// <value>
		/// The resource type totals.
		/// </value>
		[JsonProperty("RTT")]
		public IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; private set; }

		/// <summary>
		/// Gets or sets the resource type cost estimate totals.
		/// </summary>
		/// <value>
		/// The resource type cost estimate totals.
		/// </value>
		[JsonProperty("RTCET")]
		public IDictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; private set; }

		/// <summary>
		/// Gets or sets the cost estimate estimated total.
		/// </summary>
		/// <value>
		/// The cost estimate estimated total.
		/// </value>
		[JsonProperty("CEET")]
		public decimal? CostEstimateEstimatedTotal { get; set; }

		/// <summary>
		/// Gets or sets the estimated total excluding resources with sell rates for the cost estimate.
		/// </summary>
		/// <value>
		/// The estimated total excluding resources with sell rates for the cost estimate.
		/// </value>
		[JsonProperty("CEETERSR")]
		public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; set; }

		/// <summary>
		/// Gets or sets the cost estimate estimated rate.
		/// </summary>
		/// <value>
		/// The cost estimate estimated rate.
		/// </value>
		[JsonProperty("CEER")]
		public decimal? CostEstimateEstimatedRate { get; set; }

		/// <summary>
		/// Gets or sets the cost estimate resource usage.
		/// </summary>
		/// <value>
		/// The cost estimate resource usage.
		/// </value>
		[JsonProperty("CERU")]
		public ResourceUsage CostEstimateResourceUsage { get; set; }

		/// <summary>
		/// Gets the resource usage.
		/// </summary>
		/// <value>
		/// The resource usage.
		/// </value>
		[JsonProperty("RU")]
		public ResourceUsage ResourceUsage { get; private set; }

		/// <summary>
		/// Gets the matrix item usage.
		/// </summary>
		/// <value>
		/// The matrix item usage.
		/// </value>
		[JsonProperty("MIU")]
		public MatrixItemUsage MatrixItemUsage { get; private set; }

		/// <summary>
		/// Gets or sets the formula error.
		/// </summary>
		/// <value>
		/// The formula error.
		/// </value>
		[JsonProperty("FE")]
		public string FormulaError { get; set; }

		/// <summary>
		/// Gets or sets the cost estimate calculation result identifier.
		/// </summary>
		/// <value>
		/// The cost estimate calculation result identifier.
		/// </value>
		[JsonProperty("CECRID")]
		public Guid CostEstimateCalculationResultId { get; protected set; }

		/// <summary>
		/// Gets or sets a lists all child item line numbers referenced in a given formula as being included in a summation lineage.
		/// </summary>
		/// <value>
		/// A lists all child item line numbers referenced in a given formula as being included in a summation lineage.
		/// </value>
		[JsonProperty("RL")]
		public Range<int>[]? ReferencedLines { get; set; }

		/// <summary>
		/// Gets or sets the referenced entity defines collection of items referenced in this entity.
		/// </summary>
		/// <value>
		/// The referenced entities.
		/// </value>
		[JsonProperty("RD")]
		public Dictionary<string, ReferencedDefine> ReferencedDefines { get; private set; }

		/// <summary>
		/// Gets or sets the carbon factor usage.
		/// </summary>
		/// <value>
		/// The carbon factor usage.
		/// </value>
		public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }

		/// <summary>
		/// Gets or sets the combined carbon factor usage.
		/// </summary>
		/// <value>
		/// The combined carbon factor usage.
		/// </value>
		public Dictionary<Guid, decimal> CombinedCarbonFactorUsage { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <remarks>>
		/// <para>
		/// This constructor overload is only used by serialisation/deserialisation libraries
		/// and the Log Parser application.
		/// </para>
		/// </remarks>
		protected CostScheduleItemCalculationResult()
		{
			// This parameterless path gives every collection an empty instance, so a serializer
			// that populates properties can add to them without null checks. ResourceUsage,
			// CostEstimateResourceUsage and MatrixItemUsage are not created here and stay null
			// until the serializer or caller assigns them.
			ReferencedDefines = new Dictionary<string, ReferencedDefine>();
			// This starts empty, unlike the full constructor, which pre-seeds one null entry per
			// ResourceType. Code that reads a key from an instance built this way must handle the
			// key being absent.
			ResourceTypeTotals = new Dictionary<ResourceType, decimal?>();
			ResourceTypeCostEstimateTotals = new Dictionary<ResourceType, decimal?>();
			// Collection-expression syntax produces an empty Range<int> array here.
			// ReferencedLines is therefore non-null after this constructor even though the
			// property is declared nullable.
			ReferencedLines = [];
			CarbonFactorUsage = new Dictionary<Guid, decimal>();
			CombinedCarbonFactorUsage = new Dictionary<Guid, decimal>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CostScheduleItemCalculationResult"/> class.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="costEstimateCalculationResultId">The cost estimate calculation result identifier.</param>
		/// <param name="itemType">Type of the item.</param>
		/// <param name="itemState">State of the item.</param>
		/// <param name="quantity">The quantity.</param>
		protected CostScheduleItemCalculationResult(
			Guid id,
			Guid costEstimateCalculationResultId,
			CostScheduleItemType itemType,
			CostScheduleItemState itemState,
			decimal? quantity)
		{
			// This constructor creates a fresh calculation result that has not been computed yet.
			// Every total starts null and every usage container starts empty, ready to be filled
			// by the calculation.
			this.Id = id;

			this.ItemType = itemType;
			this.ItemState = itemState;
			this.Quantity = quantity;
			// Each ResourceType enum member gets a key mapped to null. A lookup by resource type
			// never throws KeyNotFoundException, and a null value means "not yet calculated"
			// rather than zero.
			this.ResourceTypeTotals = CreateResourceTypeValueSet();
			// This is a separate dictionary instance from ResourceTypeTotals, so writing item
			// totals never alters the cost-estimate totals.
			this.ResourceTypeCostEstimateTotals = CreateResourceTypeValueSet();
			// Usage containers are created here, so calculation code can accumulate into them
			// directly without checking for null first.
			this.ResourceUsage = new ResourceUsage();
			this.CostEstimateResourceUsage = new ResourceUsage();
			this.MatrixItemUsage = new MatrixItemUsage();
			this.ReferencedDefines = new Dictionary<string, ReferencedDefine>();

			// The owning cost estimate result id is assigned as passed. Unlike
			// SetCostEstimateCalculationResult, this constructor does not reject Guid.Empty and
			// raises no ShardChanged fact.
			this.CostEstimateCalculationResultId = costEstimateCalculationResultId;

			this.CarbonFactorUsage = new Dictionary<Guid, decimal>();
			this.CombinedCarbonFactorUsage = new Dictionary<Guid, decimal>();
		}

		/// <summary>
		/// Json.NET calls this constructor on load and matches parameters to the short JsonProperty
		/// keys or the property names. Renaming a parameter or a JsonProperty key can silently
		/// leave a value at its default.
		/// </summary>
		[JsonConstructor]
		protected CostScheduleItemCalculationResult(
		   Guid id,
		   CostScheduleItemType itemType,
		   CostScheduleItemState itemState,
		   decimal? quantity,
		   bool isSummation,
		   bool isFormula,
		   bool isEffectivelyExcluded,
		   decimal? estimatedTotal,
		   decimal? estimatedRate,
		   decimal? costEstimateEstimatedTotal,
		   decimal? costEstimateEstimatedRate,
		   decimal? anticipatedRate,
		   decimal? anticipatedTotal,
		   decimal? itemAnticipatedRate,
		   decimal? itemAnticipatedTotal,
		   decimal? anticipatedPercentageDifference,
		   decimal? itemAnticipatedPercentageDifference,
		   IDictionary<ResourceType, decimal?> resourceTypeTotals,
		   IDictionary<ResourceType, decimal?> resourceTypeCostEstimateTotals,
		   ResourceUsage costEstimateResourceUsage,
		   ResourceUsage resourceUsage,
		   MatrixItemUsage matrixItemUsage,
		   Dictionary<Guid, decimal> carbonFactorUsage,
		   Dictionary<Guid, decimal> combinedCarbonFactorUsage,
		   Guid costEstimateCalculationResultId,
		   Range<int>[] referencedLines,
		   Dictionary<string, ReferencedDefine> referencedDefines,
		   decimal? estimatedTotalExcludingResourcesWithSellRates,
		   decimal? costEstimateTotalExcludingResourcesWithSellRates)
		   : base()
		{
			// Saved values are assigned as given. The only normalisation is for the two
			// ResourceUsage members below; the dictionaries and arrays are kept even if they
			// arrive null.
			this.Id = id;
			this.ItemType = itemType;
			this.ItemState = itemState;
			this.IsSummation = isSummation;
			this.IsFormula = isFormula;
			this.IsEffectivelyExcluded = isEffectivelyExcluded;
			this.Quantity = quantity;
			this.EstimatedTotal = estimatedTotal;
			this.AnticipatedRate = anticipatedRate;
			this.AnticipatedTotal = anticipatedTotal;
			this.ItemAnticipatedRate = itemAnticipatedRate;
			this.ItemAnticipatedTotal = itemAnticipatedTotal;
			this.AnticipatedPercentageDifference = anticipatedPercentageDifference;
			this.ItemAnticipatedPercentageDifference = itemAnticipatedPercentageDifference;
			this.EstimatedTotalExcludingResourcesWithSellRates = estimatedTotalExcludingResourcesWithSellRates;
			this.CostEstimateTotalExcludingResourcesWithSellRates = costEstimateTotalExcludingResourcesWithSellRates;
			this.EstimatedRate = estimatedRate;
			this.CostEstimateEstimatedTotal = costEstimateEstimatedTotal;
			this.CostEstimateEstimatedRate = costEstimateEstimatedRate;
			// These are the deserialised dictionaries, not the enum-seeded set from
			// CreateResourceTypeValueSet. Resource types missing from saved data will therefore
			// have no key at all.
			this.ResourceTypeTotals = resourceTypeTotals;
			this.ResourceTypeCostEstimateTotals = resourceTypeCostEstimateTotals;
			this.MatrixItemUsage = matrixItemUsage;
			this.CarbonFactorUsage = carbonFactorUsage;
			this.CombinedCarbonFactorUsage = combinedCarbonFactorUsage;
			// A missing CERU or RU value in saved data becomes an empty ResourceUsage, so
			// consumers can rely on both being non-null after load. MatrixItemUsage gets no such
			// fallback.
			this.CostEstimateResourceUsage = costEstimateResourceUsage ?? new ResourceUsage();
			this.ResourceUsage = resourceUsage ?? new ResourceUsage();
			this.CostEstimateCalculationResultId = costEstimateCalculationResultId;
			// When RL is absent from the JSON, this can be null, unlike the empty array set by the
			// parameterless constructor.
			this.ReferencedLines = referencedLines;
			this.ReferencedDefines = referencedDefines;
		}

		/// <summary>
		/// Creates the resource type value set.
		/// </summary>
		/// <returns></returns>
		private static Dictionary<ResourceType, decimal?> CreateResourceTypeValueSet()
		{
			// Enum.GetValues returns every defined member, including any added later. The
			// dictionary therefore tracks the enum automatically, and its capacity is sized to
			// avoid rehashing.
			var resourceTypes = Enum.GetValues(typeof(ResourceType));
			var resourceTypeValueSet = new Dictionary<ResourceType, decimal?>(resourceTypes.Length);

			foreach (ResourceType resourceType in resourceTypes)
			{
				// If the enum has two names that share the same underlying value, both are
				// returned. The second Add would then throw ArgumentException for the duplicate
				// key.
				resourceTypeValueSet.Add(resourceType, null);
			}

			return resourceTypeValueSet;
		}

		/// <summary>
		/// Sets the cost estimate calculation result.
		/// </summary>
		/// <param name="projectId">The project identifier.</param>
		/// <param name="costEstimateCalculationResultId">The cost estimate calculation result identifier.</param>
		/// <exception cref="System.NotImplementedException">It is not possible to set a Cost Schedule Item Cost Estimate Calculation Result reference Id to null or empty.</exception>
		public void SetCostEstimateCalculationResult(Guid projectId, Guid costEstimateCalculationResultId)
		{
			// Guid.Empty is rejected before any state changes, so a failed call leaves the current
			// reference and raises no ShardChanged fact. The projectId argument is not used by
			// this method.
			if (costEstimateCalculationResultId.IsEmpty())
			{
				throw new NotImplementedException("It is not possible to set a Cost Schedule Item Cost Estimate Calculation Result reference Id to null or empty.");
			}

			this.CostEstimateCalculationResultId = costEstimateCalculationResultId;

			// The fact is raised only after the new id is stored, so handlers that read this
			// entity see the updated reference.
			DomainFacts.Raise(new ShardChanged(this));
		}
	}
}
