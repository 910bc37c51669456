/*
 * Holds the spread calculator options for a project: the misclose and effective-markup thresholds,
 * the rounding brackets, the allocation ordering flags, and the calculation modes.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract( Surrogate = typeof( SpreadCalculatorSettingsSurrogate ) )]
	public class SpreadCalculatorSettings
		: IGetPersisted
	{
		public SpreadCalculatorSettings()
		{
			// Defaults are a misclose threshold of 1.0, a markup range of 0.0 to 5.0, no brackets,
			// item-value spread, and sell rates ignored, with both rounding flags on. The
			// allocation flags and AlwaysRoundupSellRates stay false,
			// SellTotalRoundToDecimalPlaces stays 0, and SpreadAllocationToZeroValueType keeps its
			// enum default.
			MiscloseThreshold = 1.0m;
			EffectiveMarkupLowerThreshold = 0.0m;
			EffectiveMarkupUpperThreshold = 5.0m;

			RoundingBrackets = new List<SpreadCalculatorSettingBracket>();
			SpreadCalculationType = SpreadCalculationType.ItemValue;
			CalculateResourceSellRateType = CalculateResourceSellRateMode.IgnoreSellRates;
			RateOnlyItemsUseSameRoundingRulesAsContributingItems = true;
			LockedSellRatesNominatedValuesAreSubjectToRounding = true;
		}

		public SpreadCalculatorSettings( IEnumerable<SpreadCalculatorSettingBracket> roundingBrackets )
			: this()
		{
			// Every other default comes from the chained constructor, and only the brackets are
			// replaced. They are copied, so later changes to the caller's sequence do not reach
			// the settings. A null sequence throws ArgumentNullException.
			RoundingBrackets = new List<SpreadCalculatorSettingBracket>( roundingBrackets );
		}

		/// <summary>
		/// This constructor does not chain to the defaults. Every setting comes from its arguments,
		/// so a caller reproducing the defaults must pass 1.0, 0.0 and 5.0 itself.
		/// </summary>
		public SpreadCalculatorSettings( IEnumerable<SpreadCalculatorSettingBracket> roundingBrackets
			, bool alwaysRoundupSellRates
			, bool rateOnlyItemsUseSameRoundingRulesAsContributingItems
			, bool lockedSellRatesNominatedValuesAreSubjectToRounding
			, bool allocationsReceiveNormalSpread
			, bool allocationsBeforeHiddenSpread
			, bool allocationsBeforeOverheadSpread
			, bool allocationsBeforeRiskAndOpportunitySpread
			, bool allocationsBeforePreMarginSpread
			, bool allocationsBeforeMarginSpread
			, bool allocationsBeforePostMarginSpread
			, int sellTotalRoundToDecimalPlaces
			, decimal miscloseThreshold
			, decimal effectiveMarkupLowerThreshold
			, decimal effectiveMarkupUpperThreshold
			, CalculateResourceSellRateMode calculateResourceSellRateType
			, SpreadCalculationType spreadCalculationType
			, SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType )
		{
			// Copied into a new list, as in the one-argument constructor.
			RoundingBrackets = new List<SpreadCalculatorSettingBracket>( roundingBrackets );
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

		public bool AlwaysRoundupSellRates { get; set; }

		public bool AllocationsReceiveNormalSpread { get; set; }

		public bool AllocationsBeforeHiddenSpread { get; set; }

		public bool AllocationsBeforeOverheadSpread { get; set; }

		public bool AllocationsBeforeRiskAndOpportunitySpread { get; set; }

		public bool AllocationsBeforePreMarginSpread { get; set; }

		public bool AllocationsBeforeMarginSpread { get; set; }

		public bool AllocationsBeforePostMarginSpread { get; set; }

		public int SellTotalRoundToDecimalPlaces { get; set; }

		public decimal MiscloseThreshold { get; set; }

		public decimal EffectiveMarkupLowerThreshold { get; set; }

		public decimal EffectiveMarkupUpperThreshold { get; set; }

		/// <summary>
		/// The public setter allows the list to be replaced wholesale, including with null.
		/// </summary>
		public IList<SpreadCalculatorSettingBracket> RoundingBrackets { get; set; }

		public CalculateResourceSellRateMode CalculateResourceSellRateType { get; set; }

		public SpreadCalculationType SpreadCalculationType { get; set; }

		public SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; set; }

		public bool RateOnlyItemsUseSameRoundingRulesAsContributingItems { get; set; }

		public bool LockedSellRatesNominatedValuesAreSubjectToRounding { get; set; }
	}
}
