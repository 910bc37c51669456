/*
 * Carries one rounding bracket, made of a value limit, a number of decimal places and a rate-only
 * flag, between the domain type and a protobuf-net contract. Each implicit operator copies the
 * three values into a new object of the other type and maps null to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SpreadCalculatorSettingBracketSurrogate
	{
		[ProtoMember(1)]
		public int ValueUpTo { get; }

		[ProtoMember(2)]
		public int RoundToDecimalPlaces { get; }

		[ProtoMember(3)]
		public bool IsRateOnly { get; }

		public SpreadCalculatorSettingBracketSurrogate() { }

		/// <summary>
		/// Both operators pass the values positionally as limit, places, flag. The two ints are
		/// interchangeable to the compiler, so swapping them would still build.
		/// </summary>
		public SpreadCalculatorSettingBracketSurrogate(
			int valueUpTo,
			int roundToDecimalPlaces,
			bool isRateOnly)
		{
			ValueUpTo = valueUpTo;
			RoundToDecimalPlaces = roundToDecimalPlaces;
			IsRateOnly = isRateOnly;
		}

		public static implicit operator SpreadCalculatorSettingBracketSurrogate(SpreadCalculatorSettingBracket value)
		{
			return value == null
				? null
				: new SpreadCalculatorSettingBracketSurrogate(value.ValueUpTo, value.RoundToDecimalPlaces, value.IsRateOnly);
		}

		public static implicit operator SpreadCalculatorSettingBracket(SpreadCalculatorSettingBracketSurrogate value)
		{
			return value == null
				? null
				: new SpreadCalculatorSettingBracket(value.ValueUpTo, value.RoundToDecimalPlaces, value.IsRateOnly);
		}
	}
}
