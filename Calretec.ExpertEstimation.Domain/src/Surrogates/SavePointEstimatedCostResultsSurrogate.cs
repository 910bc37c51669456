/*
 * Holds a save point's cost totals plus a per-resource-type breakdown in protobuf form. Converting
 * from SavePointEstimatedCostResults copies the five nullable totals and turns each breakdown
 * entry into its own surrogate. Converting back rebuilds each entry and exposes it through the
 * ISavePointResourceTypeEstimatedCostsResults interface. Null input returns null in both
 * directions.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointEstimatedCostResultsSurrogate
	{
		public SavePointEstimatedCostResultsSurrogate()
		{
			// Starting with an empty list keeps ResourceTypeResults non-null after parameterless
			// construction, so the back conversion can call Select on it.
			ResourceTypeResults = new List<SavePointResourceTypeEstimatedCostsResultsSurrogate>();
		}

		public SavePointEstimatedCostResultsSurrogate(
			decimal? directTotal,
			decimal? overheadTotal,
			decimal? riskAndOpportunitiesTotal,
			decimal? premarginAdjustmentsTotal,
			decimal? totalCost,
			List<SavePointResourceTypeEstimatedCostsResultsSurrogate> resourceTypeResults)
		{
			DirectTotal = directTotal;
			OverheadTotal = overheadTotal;
			RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
			PremarginAdjustmentsTotal = premarginAdjustmentsTotal;
			TotalCost = totalCost;
			ResourceTypeResults = resourceTypeResults;
		}

		[ProtoMember(1)]
		public decimal? DirectTotal { get; }

		[ProtoMember(2)]
		public decimal? OverheadTotal { get; }

		[ProtoMember(3)]
		public decimal? RiskAndOpportunitiesTotal { get; }

		[ProtoMember(4)]
		public decimal? PremarginAdjustmentsTotal { get; }

		[ProtoMember(5)]
		public decimal? TotalCost { get; }

		[ProtoMember(6)]
		public List<SavePointResourceTypeEstimatedCostsResultsSurrogate> ResourceTypeResults { get; }

		public static implicit operator
			SavePointEstimatedCostResultsSurrogate(SavePointEstimatedCostResults value)
		{
			if (value is null)
			{
				return null;
			}

			// Each entry is cast to the concrete SavePointResourceTypeEstimatedCostsResults so
			// that the entry surrogate's implicit operator applies to it during the projection.
			return
				new SavePointEstimatedCostResultsSurrogate(
					value.DirectTotal,
					value.OverheadTotal,
					value.RiskAndOpportunitiesTotal,
					value.PremarginAdjustmentsTotal,
					value.TotalCost,
					value.ResourceTypeResults.Select(i => (SavePointResourceTypeEstimatedCostsResultsSurrogate)(SavePointResourceTypeEstimatedCostsResults)i)
						.ToList());
		}

		public static implicit operator
			SavePointEstimatedCostResults(SavePointEstimatedCostResultsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			// The back conversion turns each entry surrogate into a
			// SavePointResourceTypeEstimatedCostsResults and then upcasts it to the interface that
			// the domain constructor's list holds.
			return
				new SavePointEstimatedCostResults(
					value.DirectTotal,
					value.OverheadTotal,
					value.RiskAndOpportunitiesTotal,
					value.PremarginAdjustmentsTotal,
					value.TotalCost,
					value.ResourceTypeResults.Select(i => (ISavePointResourceTypeEstimatedCostsResults)(SavePointResourceTypeEstimatedCostsResults)i).ToList());
		}
	}
}
