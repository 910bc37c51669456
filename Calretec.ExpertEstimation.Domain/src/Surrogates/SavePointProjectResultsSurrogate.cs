/*
 * Holds a save point's three nullable project-level totals in protobuf form: the project total,
 * the post-adjustments total and the provisional sum total. The implicit operators pass the three
 * values positionally between SavePointProjectResults and this class, so the constructor parameter
 * order must match on both sides. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointProjectResultsSurrogate
	{
		[ProtoMember(1)]
		public decimal? ProjectTotal { get; }
		[ProtoMember(2)]
		public decimal? PostadjustmentsTotal { get; }
		[ProtoMember(3)]
		public decimal? ProvisionalSumTotal { get; }

		/// <summary>
		/// The empty constructor leaves all three totals null, which is also how an unset total
		/// reads back.
		/// </summary>
		public SavePointProjectResultsSurrogate()
		{
		}

		public SavePointProjectResultsSurrogate(decimal? projectTotal,
		                                        decimal? postadjustmentsTotal,
		                                        decimal? provisionalSumTotal)
		{
			ProjectTotal = projectTotal;
			PostadjustmentsTotal = postadjustmentsTotal;
			ProvisionalSumTotal = provisionalSumTotal;
		}

		public static implicit operator SavePointProjectResultsSurrogate(SavePointProjectResults value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointProjectResultsSurrogate(
					value.ProjectTotal,
					value.PostadjustmentsTotal,
					value.ProvisionalSumTotal);
		}

		public static implicit operator SavePointProjectResults(SavePointProjectResultsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointProjectResults(
					value.ProjectTotal,
					value.PostadjustmentsTotal,
					value.ProvisionalSumTotal);
		}
	}
}
