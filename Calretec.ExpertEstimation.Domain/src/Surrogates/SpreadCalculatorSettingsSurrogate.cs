/*
 * Converts spread calculator settings between the domain type and a protobuf-net contract: a list
 * of rounding brackets plus flags, thresholds and enum choices for how spread is allocated and
 * rounded. Each implicit operator returns null for null and otherwise builds a new object of the
 * other type through its full positional constructor, converting every bracket with the bracket
 * surrogate's own operators and keeping list order. Both directions pass arguments in one fixed
 * order that differs from the tag order. Adding a setting therefore means updating the property,
 * its tag, both constructors and both operators together.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SpreadCalculatorSettingsSurrogate
	{
		[ProtoMember(1)]
		public List<SpreadCalculatorSettingBracketSurrogate> RoundingBrackets { get; }

		[ProtoMember(2)]
		public bool AlwaysRoundupSellRates { get; }

		[ProtoMember(3)]
		public bool AllocationsReceiveNormalSpread { get; }


		[ProtoMember(4)]
		public bool AllocationsBeforeHiddenSpread { get; }

		[ProtoMember(5)]
		public bool AllocationsBeforeOverheadSpread { get; }

		[ProtoMember(6)]
		public bool AllocationsBeforeRiskAndOpportunitySpread { get; }

		[ProtoMember(7)]
		public bool AllocationsBeforePreMarginSpread { get; }

		[ProtoMember(8)]
		public bool AllocationsBeforeMarginSpread { get; }

		[ProtoMember(9)]
		public bool AllocationsBeforePostMarginSpread { get; }

		[ProtoMember(10)]
		public int SellTotalRoundToDecimalPlaces { get; }

		[ProtoMember(11)]
		public decimal MiscloseThreshold { get; }

		[ProtoMember(12)]
		public CalculateResourceSellRateMode CalculateResourceSellRateType { get; }


		[ProtoMember(13)]
		public SpreadCalculationType SpreadCalculationType { get; }

		[ProtoMember(14)]
		public Enums.SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; }



		/// <summary>
		/// Tag 15 is the upper threshold and tag 16 the lower, while the constructor and both
		/// operators take the lower one first. Matching arguments by name, not by position, avoids
		/// swapping them.
		/// </summary>
		[ProtoMember(15)]
		public decimal EffectiveMarkupUpperThreshold { get; set; }

		[ProtoMember(16)]
		public decimal EffectiveMarkupLowerThreshold { get; set; }


		[ProtoMember(17)]
		public bool RateOnlyItemsUseSameRoundingRulesAsContributingItems { get; set; }

		[ProtoMember(18)]
		public bool LockedSellRatesNominatedValuesAreSubjectToRounding { get; set; }


		/// <summary>
		/// Starts the bracket list empty, so a surrogate built this way with no brackets still
		/// converts, since the domain-side Select needs a non-null list. Every other member keeps
		/// its default value.
		/// </summary>
		public SpreadCalculatorSettingsSurrogate()
		{
			RoundingBrackets = new List<SpreadCalculatorSettingBracketSurrogate>();
		}


		/// <summary>
		/// Parameter order is not tag order: the two rounding flags with tags 17 and 18 come right
		/// after alwaysRoundupSellRates, and the lower markup threshold precedes the upper. Many
		/// parameters share the bool or decimal type, so a misplaced argument compiles and silently
		/// moves a value into the wrong setting.
		/// </summary>
		public SpreadCalculatorSettingsSurrogate(
			List<SpreadCalculatorSettingBracketSurrogate> roundingBrackets,
			bool alwaysRoundupSellRates,
			bool rateOnlyItemsUseSameRoundingRulesAsContributingItems,
			bool lockedSellRatesNominatedValuesAreSubjectToRounding,
			bool allocationsReceiveNormalSpread,
			bool allocationsBeforeHiddenSpread,
			bool allocationsBeforeOverheadSpread,
			bool allocationsBeforeRiskAndOpportunitySpread,
			bool allocationsBeforePreMarginSpread,
			bool allocationsBeforeMarginSpread,
			bool allocationsBeforePostMarginSpread,
			int sellTotalRoundToDecimalPlaces,
			decimal miscloseThreshold,
			decimal effectiveMarkupLowerThreshold,
			decimal effectiveMarkupUpperThreshold,
			CalculateResourceSellRateMode calculateResourceSellRateType,
			SpreadCalculationType spreadCalculationType,
			Enums.SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType)
		{
			// The list is kept as given, not copied. A null list is stored as is and makes the
			// later conversion to the domain type throw in Select.
			RoundingBrackets = roundingBrackets;
			AlwaysRoundupSellRates = alwaysRoundupSellRates;
			RateOnlyItemsUseSameRoundingRulesAsContributingItems = rateOnlyItemsUseSameRoundingRulesAsContributingItems;
			LockedSellRatesNominatedValuesAreSubjectToRounding = lockedSellRatesNominatedValuesAreSubjectToRounding;
			AllocationsReceiveNormalSpread = allocationsReceiveNormalSpread;
			AllocationsBeforeHiddenSpread = allocationsBeforeHiddenSpread;
			AllocationsBeforeOverheadSpread = allocationsBeforeOverheadSpread;
			AllocationsBeforeRiskAndOpportunitySpread = allocationsBeforeRiskAndOpportunitySpread;
			AllocationsBeforePreMarginSpread = allocationsBeforePreMarginSpread;
			AllocationsBeforeMarginSpread = allocationsBeforeMarginSpread;
			AllocationsBeforePostMarginSpread = allocationsBeforePostMarginSpread;
			SellTotalRoundToDecimalPlaces = sellTotalRoundToDecimalPlaces;
			MiscloseThreshold = miscloseThreshold;
			EffectiveMarkupLowerThreshold = effectiveMarkupLowerThreshold;
			EffectiveMarkupUpperThreshold = effectiveMarkupUpperThreshold;
			CalculateResourceSellRateType = calculateResourceSellRateType;
			SpreadCalculationType = spreadCalculationType;
			SpreadAllocationToZeroValueType = spreadAllocationToZeroValueType;
		}

		public static implicit operator SpreadCalculatorSettingsSurrogate(SpreadCalculatorSettings value)
		{
			return value == null
				? null
				: new SpreadCalculatorSettingsSurrogate(
					value.RoundingBrackets.Select(i => (SpreadCalculatorSettingBracketSurrogate)i).ToList(),
					value.AlwaysRoundupSellRates,
					value.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
					value.LockedSellRatesNominatedValuesAreSubjectToRounding,
					value.AllocationsReceiveNormalSpread,
					value.AllocationsBeforeHiddenSpread,
					value.AllocationsBeforeOverheadSpread,
					value.AllocationsBeforeRiskAndOpportunitySpread,
					value.AllocationsBeforePreMarginSpread,
					value.AllocationsBeforeMarginSpread,
					value.AllocationsBeforePostMarginSpread,
					value.SellTotalRoundToDecimalPlaces,
					value.MiscloseThreshold,
					value.EffectiveMarkupLowerThreshold,
					value.EffectiveMarkupUpperThreshold,
					value.CalculateResourceSellRateType,
					value.SpreadCalculationType,
					value.SpreadAllocationToZeroValueType);
		}

		public static implicit operator SpreadCalculatorSettings(SpreadCalculatorSettingsSurrogate value)
		{
			return value == null
				? null
				: new SpreadCalculatorSettings(
					value.RoundingBrackets.Select(i => (SpreadCalculatorSettingBracket)i).ToList(),
					value.AlwaysRoundupSellRates,
					value.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
					value.LockedSellRatesNominatedValuesAreSubjectToRounding,
					value.AllocationsReceiveNormalSpread,
					value.AllocationsBeforeHiddenSpread,
					value.AllocationsBeforeOverheadSpread,
					value.AllocationsBeforeRiskAndOpportunitySpread,
					value.AllocationsBeforePreMarginSpread,
					value.AllocationsBeforeMarginSpread,
					value.AllocationsBeforePostMarginSpread,
					value.SellTotalRoundToDecimalPlaces,
					value.MiscloseThreshold,
					value.EffectiveMarkupLowerThreshold,
					value.EffectiveMarkupUpperThreshold,
					value.CalculateResourceSellRateType,
					value.SpreadCalculationType,
					value.SpreadAllocationToZeroValueType);
		}
	}
}
