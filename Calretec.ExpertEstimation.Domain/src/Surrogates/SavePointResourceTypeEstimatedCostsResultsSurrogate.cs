/*
 * Captures the estimated cost results for one resource type in protobuf form: the ResourceType,
 * direct and overhead totals each split into with and without sell rates, and the
 * risk-and-opportunity and pre-margin adjustment totals. The implicit operators copy all seven
 * values positionally between SavePointResourceTypeEstimatedCostsResults and this class.
 * SavePointEstimatedCostResultsSurrogate uses them to convert each entry of its breakdown list.
 * Null converts to null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointResourceTypeEstimatedCostsResultsSurrogate
	{
		/// <summary>
		/// Type is a non-nullable enum, so if field 1 is absent on read it takes the enum's default
		/// value of 0.
		/// </summary>
		[ProtoMember(1)]
		public ResourceType Type { get; }
		[ProtoMember(2)]
		public decimal? DirectTotalWithSellRates { get; }
		[ProtoMember(3)]
		public decimal? DirectTotalWithoutSellRates { get; }
		[ProtoMember(4)]
		public decimal? OverheadTotalWithSellRates { get; }
		[ProtoMember(5)]
		public decimal? OverheadTotalWithoutSellRates { get; }
		[ProtoMember(6)]
		public decimal? RiskAndOpportunitiesTotal { get; }
		[ProtoMember(7)]
		public decimal? PremarginAdjustmentsTotal { get; }

		public SavePointResourceTypeEstimatedCostsResultsSurrogate()
		{
		}

		/// <summary>
		/// Six arguments of the same decimal? type follow Type, so swapping two of them in a call
		/// still compiles. Both operators below pass them in property order.
		/// </summary>
		public SavePointResourceTypeEstimatedCostsResultsSurrogate(
			ResourceType type,
			decimal? directTotalWithSellRates,
			decimal? directTotalWithoutSellRates,
			decimal? overheadTotalWithSellRates,
			decimal? overheadTotalWithoutSellRates,
			decimal? riskAndOpportunitiesTotal,
			decimal? premarginAdjustmentsTotal)
		{
			Type = type;
			DirectTotalWithSellRates = directTotalWithSellRates;
			DirectTotalWithoutSellRates = directTotalWithoutSellRates;
			OverheadTotalWithSellRates = overheadTotalWithSellRates;
			OverheadTotalWithoutSellRates = overheadTotalWithoutSellRates;
			RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
			PremarginAdjustmentsTotal = premarginAdjustmentsTotal;
		}

		public static implicit operator SavePointResourceTypeEstimatedCostsResultsSurrogate(
			SavePointResourceTypeEstimatedCostsResults value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointResourceTypeEstimatedCostsResultsSurrogate(
					value.Type,
					value.DirectTotalWithSellRates,
					value.DirectTotalWithoutSellRates,
					value.OverheadTotalWithSellRates,
					value.OverheadTotalWithoutSellRates,
					value.RiskAndOpportunitiesTotal,
					value.PremarginAdjustmentsTotal);
		}

		public static implicit operator SavePointResourceTypeEstimatedCostsResults(
			SavePointResourceTypeEstimatedCostsResultsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return new SavePointResourceTypeEstimatedCostsResults(
				value.Type,
				value.DirectTotalWithSellRates,
				value.DirectTotalWithoutSellRates,
				value.OverheadTotalWithSellRates,
				value.OverheadTotalWithoutSellRates,
				value.RiskAndOpportunitiesTotal,
				value.PremarginAdjustmentsTotal);
		}
	}
}
