/*
 * Carries a save point's two nullable margin totals in protobuf form. The implicit operators copy
 * both values between SavePointMarginResults and this class and return null for null.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointMarginResultsSurrogate
	{
		[ProtoMember(1)]
		public decimal? MarginTotal { get; }

		/// <summary>
		/// Both totals are nullable, so a null stays null after a round trip rather than becoming
		/// zero.
		/// </summary>
		[ProtoMember(2)]
		public decimal? MarginTotalFromResourcesWithSellRates { get; }

		public SavePointMarginResultsSurrogate()
		{
		}

		public SavePointMarginResultsSurrogate(decimal? marginTotal, decimal? marginTotalFromResourcesWithSellRates)
		{
			MarginTotal = marginTotal;
			MarginTotalFromResourcesWithSellRates = marginTotalFromResourcesWithSellRates;
		}

		public static implicit operator SavePointMarginResultsSurrogate(SavePointMarginResults value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointMarginResultsSurrogate(
					value.MarginTotal,
					value.MarginTotalFromResourcesWithSellRates);
		}

		public static implicit operator SavePointMarginResults(SavePointMarginResultsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointMarginResults(
					value.MarginTotal,
					value.MarginTotalFromResourcesWithSellRates);
		}
	}
}
