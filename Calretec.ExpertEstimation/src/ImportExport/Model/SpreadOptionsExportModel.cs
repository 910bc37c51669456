/*
 * Holds the spread settings as a data contract: rounding, allocation order, thresholds and
 * calculation modes. The constructor sets the defaults for objects built in code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "SpreadOptions", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class SpreadOptionsExportModel
	{
		/// <summary>
		/// DataContractSerializer skips constructors. A member missing from an imported file
		/// therefore gets its CLR default, such as false, 0 or null, not the values set here. For
		/// example, a file without MiscloseThreshold reads back 0 rather than 1.0.
		/// </summary>
		public SpreadOptionsExportModel()
		{
			// Defaults are a misclose threshold of 1.0, a markup range from 0 to 5.0, no rounding
			// brackets, ItemValue calculation, and two rounding flags turned on.
			MiscloseThreshold = 1.0m;
			EffectiveMarkupLowerThreshold = 0m;
			EffectiveMarkupUpperThreshold = 5.0m;
			RoundingBrackets = new List<SpreadRoundingBracketExportModel>();
			SpreadCalculationType = SpreadCalculationType.ItemValue;
			RateOnlyItemsUseSameRoundingRulesAsContributingItems = true;
			LockedSellRatesNominatedValuesAreSubjectToRounding = true;
		}
		[DataMember]
		public bool AlwaysRoundupSellRates { get; set; }
		[DataMember]
		public bool AllocationsReceiveNormalSpread { get; set; }
		[DataMember]
		public bool AllocationsBeforeHiddenSpread { get; set; }
		[DataMember]
		public bool AllocationsBeforeOverheadSpread { get; set; }
		[DataMember]
		public bool AllocationsBeforeRiskAndOpportunitySpread { get; set; }
		[DataMember]
		public bool AllocationsBeforePreMarginSpread { get; set; }
		[DataMember]
		public bool AllocationsBeforeMarginSpread { get; set; }
		[DataMember]
		public bool AllocationsBeforePostMarginSpread { get; set; }
		/// <summary>
		/// An int with no range check here. The value is stored exactly as given, including 0 or
		/// negative values.
		/// </summary>
		[DataMember]
		public int SellTotalRoundToDecimalPlaces { get; set; }
		/// <summary>
		/// List of rounding brackets. It starts empty for new objects and keeps file order when
		/// read.
		/// </summary>
		[DataMember]
		public IList<SpreadRoundingBracketExportModel> RoundingBrackets { get; set; }
		[DataMember]
		public virtual CalculateResourceSellRateMode CalculateResourceSellRateType { get; set; }
		[DataMember]
		public decimal MiscloseThreshold { get; set; }
		[DataMember]
		public decimal EffectiveMarkupLowerThreshold { get; set; }
		[DataMember]
		public decimal EffectiveMarkupUpperThreshold { get; set; }
		[DataMember]
		public SpreadCalculationType SpreadCalculationType { get; set; }
		/// <summary>
		/// This enum is not set in the constructor, so it starts at the enum's zero value.
		/// </summary>
		[DataMember]
		public SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; set; }
		[DataMember]
		public bool RateOnlyItemsUseSameRoundingRulesAsContributingItems { get; set; }

		[DataMember]
		public bool LockedSellRatesNominatedValuesAreSubjectToRounding { get; set; }
	}
}
