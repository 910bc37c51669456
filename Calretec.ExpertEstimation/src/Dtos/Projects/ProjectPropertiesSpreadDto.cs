/*
 * Holds a project's spread settings as a plain data object that both protobuf-net and the
 * data-contract serializer can carry. The settings cover rounding of sell rates and totals, a
 * misclose threshold, a list of rounding brackets, flags placing allocations before each spread
 * stage, the calculation and zero-value allocation modes, and upper and lower markup thresholds.
 * The class computes nothing itself. Callers either fill every setting through the full
 * constructor, or build an empty instance and set properties one at a time.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class ProjectPropertiesSpreadDto
  {
    /// <summary>
    /// Starts RoundingBrackets as an empty list, so code reading it after plain construction does
    /// not meet null. DataContractSerializer creates objects without running constructors, so on
    /// that path the list is only what the message holds.
    /// </summary>
    public ProjectPropertiesSpreadDto() => RoundingBrackets = new List<SpreadRoundingBracketDto>();

    /// <summary>
    /// Parameters follow protobuf tag order 1 to 17, so a new setting needs both a tag and a
    /// parameter here. roundingBrackets is stored by reference rather than copied: later edits to
    /// the caller's list show through this object, and passing null leaves RoundingBrackets null.
    /// </summary>
    public ProjectPropertiesSpreadDto(bool alwaysRoundupSellRates, int sellTotalRoundToDecimalPlaces, decimal miscloseThreshold, List<SpreadRoundingBracketDto> roundingBrackets, bool allocationsReceiveNormalSpread, bool allocationsBeforeHiddenSpread, bool allocationsBeforeOverheadSpread, bool allocationsBeforeRiskAndOpportunitySpread, bool allocationsBeforePreMarginSpread, bool allocationsBeforeMarginSpread, bool allocationsBeforePostMarginSpread, SpreadCalculationType spreadCalculationType, SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType, decimal effectiveMarkupUpperThreshold, decimal effectiveMarkupLowerThreshold, bool rateOnlyItemsUseSameRoundingRulesAsContributingItems, bool lockedSellRatesNominatedValuesAreSubjectToRounding)
    {
      AlwaysRoundupSellRates = alwaysRoundupSellRates;
      SellTotalRoundToDecimalPlaces = sellTotalRoundToDecimalPlaces;
      MiscloseThreshold = miscloseThreshold;
      RoundingBrackets = roundingBrackets;
      AllocationsReceiveNormalSpread = allocationsReceiveNormalSpread;
      AllocationsBeforeHiddenSpread = allocationsBeforeHiddenSpread;
      AllocationsBeforeOverheadSpread = allocationsBeforeOverheadSpread;
      AllocationsBeforeRiskAndOpportunitySpread = allocationsBeforeRiskAndOpportunitySpread;
      AllocationsBeforePreMarginSpread = allocationsBeforePreMarginSpread;
      AllocationsBeforeMarginSpread = allocationsBeforeMarginSpread;
      AllocationsBeforePostMarginSpread = allocationsBeforePostMarginSpread;
      SpreadCalculationType = spreadCalculationType;
      SpreadAllocationToZeroValueType = spreadAllocationToZeroValueType;
      EffectiveMarkupUpperThreshold = effectiveMarkupUpperThreshold;
      EffectiveMarkupLowerThreshold = effectiveMarkupLowerThreshold;
      RateOnlyItemsUseSameRoundingRulesAsContributingItems = rateOnlyItemsUseSameRoundingRulesAsContributingItems;
      LockedSellRatesNominatedValuesAreSubjectToRounding = lockedSellRatesNominatedValuesAreSubjectToRounding;
    }

    /// <summary>
    /// Tag numbers 1 to 17 are each setting's protobuf wire identity, so renumbering breaks reading
    /// of already encoded data. DataMember without a Name takes the property name, so renaming a
    /// property changes the data-contract form.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public bool AlwaysRoundupSellRates { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public int SellTotalRoundToDecimalPlaces { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal MiscloseThreshold { get; set; }

    /// <summary>
    /// OverwriteList makes protobuf-net assign a freshly decoded list instead of appending decoded
    /// brackets to the one the constructor created.
    /// </summary>
    [ProtoMember(4, OverwriteList = true)]
    [DataMember]
    public List<SpreadRoundingBracketDto> RoundingBrackets { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public bool AllocationsReceiveNormalSpread { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public bool AllocationsBeforeHiddenSpread { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public bool AllocationsBeforeOverheadSpread { get; set; }

    [ProtoMember(8)]
    [DataMember]
    public bool AllocationsBeforeRiskAndOpportunitySpread { get; set; }

    [ProtoMember(9)]
    [DataMember]
    public bool AllocationsBeforePreMarginSpread { get; set; }

    [ProtoMember(10)]
    [DataMember]
    public bool AllocationsBeforeMarginSpread { get; set; }

    [ProtoMember(11)]
    [DataMember]
    public bool AllocationsBeforePostMarginSpread { get; set; }

    [ProtoMember(12)]
    [DataMember]
    public SpreadCalculationType SpreadCalculationType { get; set; }

    [ProtoMember(13)]
    [DataMember]
    public SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; set; }

    /// <summary>
    /// Upper and lower thresholds travel as independent decimals; this type does not relate one to
    /// the other.
    /// </summary>
    [ProtoMember(14)]
    [DataMember]
    public decimal EffectiveMarkupUpperThreshold { get; set; }

    [ProtoMember(15)]
    [DataMember]
    public decimal EffectiveMarkupLowerThreshold { get; set; }

    [ProtoMember(16)]
    [DataMember]
    public bool RateOnlyItemsUseSameRoundingRulesAsContributingItems { get; set; }

    [ProtoMember(17)]
    [DataMember]
    public bool LockedSellRatesNominatedValuesAreSubjectToRounding { get; set; }
  }
}
