/*
 * Describes one rounding bracket for the spread calculator: values up to ValueUpTo round to
 * RoundToDecimalPlaces, and IsRateOnly flags a rate-only bracket.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract( Surrogate = typeof( SpreadCalculatorSettingBracketSurrogate ) )]
	public class SpreadCalculatorSettingBracket
		: IGetPersisted
	{
		/// <summary>
		/// Using int.MaxValue as ValueUpTo marks a bracket with no upper bound.
		/// </summary>
		public const int InfiniteValueUpTo = int.MaxValue;

		public SpreadCalculatorSettingBracket()
		{

		}

		[JsonConstructor]
		public SpreadCalculatorSettingBracket( int valueUpTo, int roundToDecimalPlaces, bool isRateOnly )
		{
			ValueUpTo = valueUpTo;
			RoundToDecimalPlaces = roundToDecimalPlaces;
			IsRateOnly = isRateOnly;
		}

		public int ValueUpTo { get; set; }

		public int RoundToDecimalPlaces { get; set; }

		public bool IsRateOnly { get; set; }
	}
}
