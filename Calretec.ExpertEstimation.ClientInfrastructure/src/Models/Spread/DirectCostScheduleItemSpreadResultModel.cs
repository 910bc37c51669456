/*
 * Holds the client-side copy of one direct cost schedule item's spread results: its nomination
 * settings, which spreads it receives, its sell and tax figures, per-resource-type spread amounts,
 * and unit and carbon factor quantities. The constructor fills everything from a spread result
 * DTO. The DTO-based UpdateModel later refreshes the same fields from a newer DTO, but only when
 * its Id matches. The nomination-changed UpdateModel overwrites just the nomination fields. The
 * constructor and the first UpdateModel both build the two allocation maps through
 * ToSpreadAllocationValueDictionary, and the four quantity maps are owned dictionaries that
 * updates refill in place.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread;
using Calretec.ExpertEstimation.Dtos.Spread;
using Calretec.ExpertEstimation.Dtos.Spread.NestedCollectionDtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;

public class DirectCostScheduleItemSpreadResultModel : IDirectCostScheduleItemSpreadResultModel
{
   public DirectCostScheduleItemSpreadResultModel(
      DirectCostScheduleItemSpreadResultDto itemSpreadResultDto)
   {
      // Id is set only here, and the DTO-based UpdateModel compares against it to reject results
      // for a different item.
      Id = itemSpreadResultDto.Id;
      // Each map goes from an overhead or hidden item id to that item's allocation values per
      // resource type, flattened out of the DTO's SpreadAllocationValueDto wrappers.
      SpreadAllocationValueByOverheadItemId =
         ToSpreadAllocationValueDictionary(itemSpreadResultDto.SpreadAllocationValueByOverheadItemId);
      SpreadAllocationValueByHiddenItemId =
         ToSpreadAllocationValueDictionary(itemSpreadResultDto.SpreadAllocationValueByHiddenItemId);
      NominationType = itemSpreadResultDto.NominationType;
      NominationValue = itemSpreadResultDto.NominationValue;
      SpreadGroup = itemSpreadResultDto.SpreadGroup;
      LockedSellRate = itemSpreadResultDto.LockedSellRate;
      ReceivesHidden = itemSpreadResultDto.ReceivesHidden;
      ReceivesOverhead = itemSpreadResultDto.ReceivesOverhead;
      ReceivesMargin = itemSpreadResultDto.ReceivesMargin;
      ReceivesPreAdjustment = itemSpreadResultDto.ReceivesPreAdjustment;
      ReceivesPostAdjustment = itemSpreadResultDto.ReceivesPostAdjustment;
      ReceivesRiskAndOpportunities = itemSpreadResultDto.ReceivesRiskAndOpportunities;
      ZeroSellText = itemSpreadResultDto.ZeroSellText;
      IsHiddenScheduleItem = itemSpreadResultDto.IsHiddenScheduleItem;
      SellRate = itemSpreadResultDto.SellRate;
      SellTotal = itemSpreadResultDto.SellTotal;
      SellRateIncludingTax = itemSpreadResultDto.SellRateIncludingTax;
      SellTotalIncludingTax = itemSpreadResultDto.SellTotalIncludingTax;
      TaxAmount = itemSpreadResultDto.TaxAmount;
      EffectiveMarkup = itemSpreadResultDto.EffectiveMarkup;
      CvPercentage = itemSpreadResultDto.CvPercentage;
      // The six spread maps are assigned as the DTO gives them, unlike the quantity maps below,
      // which are copied into new dictionaries.
      HiddenItemSpread = itemSpreadResultDto.HiddenItemSpread;
      OverheadSpread = itemSpreadResultDto.OverheadSpread;
      RiskAndOpportunitySpread = itemSpreadResultDto.RiskAndOpportunitySpread;
      PreMarginAdjustmentSpread = itemSpreadResultDto.PreMarginAdjustmentSpread;
      MarginSpread = itemSpreadResultDto.MarginSpread;
      PostMarginAdjustmentSpread = itemSpreadResultDto.PostMarginAdjustmentSpread;
      // An empty DTO map gives a fresh empty dictionary, and a filled one is copied into a new
      // dictionary. Either way the model starts with dictionaries of its own, which UpdateModel
      // later refills with ReplaceWith without touching the DTO.
      ItemUnitQuantities = itemSpreadResultDto.ItemUnitQuantities.IsNullOrEmpty()
         ? new Dictionary<string, decimal>()
         : new Dictionary<string, decimal>(itemSpreadResultDto.ItemUnitQuantities);
      ItemUnitQuantitiesFromSpread = itemSpreadResultDto.ItemUnitQuantitiesFromSpread.IsNullOrEmpty()
         ? new Dictionary<string, decimal>()
         : new Dictionary<string, decimal>(itemSpreadResultDto.ItemUnitQuantitiesFromSpread);
      ItemCarbonFactorQuantities = itemSpreadResultDto.ItemCarbonFactorQuantities.IsNullOrEmpty()
         ? new Dictionary<Guid, decimal>()
         : new Dictionary<Guid, decimal>(itemSpreadResultDto.ItemCarbonFactorQuantities);
      ItemCarbonFactorQuantitiesFromSpread = itemSpreadResultDto.ItemCarbonFactorQuantitiesFromSpread.IsNullOrEmpty()
         ? new Dictionary<Guid, decimal>()
         : new Dictionary<Guid, decimal>(itemSpreadResultDto.ItemCarbonFactorQuantitiesFromSpread);
   }

   /// <summary>
   /// Id is get-only. The allocation maps, nomination, spread group, locked sell rate and receives
   /// flags have private setters, so outside code can change them only through UpdateModel. The
   /// remaining properties are publicly settable.
   /// </summary>
   public Guid Id { get; }
   public Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpreadAllocationValueByOverheadItemId { get; private set; }
   public Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpreadAllocationValueByHiddenItemId { get; private set; }
   public NominationType NominationType { get; private set; }
   public decimal? NominationValue { get; private set; }
   public Guid? SpreadGroup { get; private set; }

   public decimal? CvPercentage { get; set; }

   public decimal? LockedSellRate { get; private set; }
   /// <summary>
   /// The receives flags are nullable, and null is carried over from the DTO unchanged as a third
   /// state.
   /// </summary>
   public bool? ReceivesHidden { get; private set; }
   public bool? ReceivesOverhead { get; private set; }
   public bool? ReceivesMargin { get; private set; }
   public bool? ReceivesPreAdjustment { get; private set; }
   public bool? ReceivesPostAdjustment { get; private set; }
   public bool? ReceivesRiskAndOpportunities { get; private set; }

   public decimal? SellRate { get; set; }

   public decimal? SellTotal { get; set; }

   public decimal? SellRateIncludingTax { get; set; }
   public decimal? SellTotalIncludingTax { get; set; }
   public decimal? TaxAmount { get; set; }
   public IDictionary<ResourceType, decimal> HiddenItemSpread { get; set; }
   public IDictionary<ResourceType, decimal> OverheadSpread { get; set; }
   public IDictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; set; }
   public IDictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; set; }
   public IDictionary<ResourceType, decimal> MarginSpread { get; set; }
   public IDictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; set; }
   public decimal? EffectiveMarkup { get; set; }
   public bool IsHiddenScheduleItem { get; set; }
   public string ZeroSellText { get; set; }
   public IDictionary<string, decimal> ItemUnitQuantities { get; set; }
   public IDictionary<string, decimal> ItemUnitQuantitiesFromSpread { get; set; }
   public IDictionary<Guid, decimal> ItemCarbonFactorQuantities { get; set; }
   public IDictionary<Guid, decimal> ItemCarbonFactorQuantitiesFromSpread { get; set; }

   /// <summary>
   /// Refreshes every property except Id from a newer spread result for this same item. A DTO for
   /// any other item is ignored without error.
   /// </summary>
   public void UpdateModel(DirectCostScheduleItemSpreadResultDto itemSpreadResultDto)
   {
      if (Id != itemSpreadResultDto.Id)
      {
         return;
      }

      // The allocation maps are swapped for maps rebuilt from the DTO, whereas the quantity maps
      // further down are refilled in place.
      SpreadAllocationValueByOverheadItemId =
         ToSpreadAllocationValueDictionary(itemSpreadResultDto.SpreadAllocationValueByOverheadItemId);
      SpreadAllocationValueByHiddenItemId =
         ToSpreadAllocationValueDictionary(itemSpreadResultDto.SpreadAllocationValueByHiddenItemId);
      NominationType = itemSpreadResultDto.NominationType;
      NominationValue = itemSpreadResultDto.NominationValue;
      SpreadGroup = itemSpreadResultDto.SpreadGroup;
      LockedSellRate = itemSpreadResultDto.LockedSellRate;
      ReceivesHidden = itemSpreadResultDto.ReceivesHidden;
      ReceivesOverhead = itemSpreadResultDto.ReceivesOverhead;
      ReceivesMargin = itemSpreadResultDto.ReceivesMargin;
      ReceivesPreAdjustment = itemSpreadResultDto.ReceivesPreAdjustment;
      ReceivesPostAdjustment = itemSpreadResultDto.ReceivesPostAdjustment;
      ReceivesRiskAndOpportunities = itemSpreadResultDto.ReceivesRiskAndOpportunities;
      ZeroSellText = itemSpreadResultDto.ZeroSellText;
      IsHiddenScheduleItem = itemSpreadResultDto.IsHiddenScheduleItem;
      SellRate = itemSpreadResultDto.SellRate;
      SellTotal = itemSpreadResultDto.SellTotal;
      SellRateIncludingTax = itemSpreadResultDto.SellRateIncludingTax;
      SellTotalIncludingTax = itemSpreadResultDto.SellTotalIncludingTax;
      TaxAmount = itemSpreadResultDto.TaxAmount;
      EffectiveMarkup = itemSpreadResultDto.EffectiveMarkup;
      CvPercentage = itemSpreadResultDto.CvPercentage;
      HiddenItemSpread = itemSpreadResultDto.HiddenItemSpread;
      OverheadSpread = itemSpreadResultDto.OverheadSpread;
      RiskAndOpportunitySpread = itemSpreadResultDto.RiskAndOpportunitySpread;
      PreMarginAdjustmentSpread = itemSpreadResultDto.PreMarginAdjustmentSpread;
      MarginSpread = itemSpreadResultDto.MarginSpread;
      PostMarginAdjustmentSpread = itemSpreadResultDto.PostMarginAdjustmentSpread;
      // ReplaceWith refills the existing quantity dictionaries, so code holding these instances
      // sees the new entries. A null DTO map is treated as empty and clears them.
      ItemUnitQuantities.ReplaceWith(itemSpreadResultDto?.ItemUnitQuantities ?? new Dictionary<string, decimal>());
      ItemUnitQuantitiesFromSpread.ReplaceWith(itemSpreadResultDto?.ItemUnitQuantitiesFromSpread ?? new Dictionary<string, decimal>());
      ItemCarbonFactorQuantities.ReplaceWith(itemSpreadResultDto?.ItemCarbonFactorQuantities ?? new Dictionary<Guid, decimal>());
      ItemCarbonFactorQuantitiesFromSpread.ReplaceWith(itemSpreadResultDto?.ItemCarbonFactorQuantitiesFromSpread ?? new Dictionary<Guid, decimal>());
   }

   /// <summary>
   /// Applies a nomination change with no Id check, leaving sell figures, spreads, quantities and
   /// the spread group untouched, so the caller must pass the change for this item. The DTO's
   /// plural ReceivesPreAdjustments, ReceivesPostAdjustments and its ReceivesHiddenItem feed the
   /// singular-named properties.
   /// </summary>
   public void UpdateModel(DirectCostScheduleItemNominationChangedDto nominationChangedDto)
   {
      NominationType = nominationChangedDto.NominationType;
      NominationValue = nominationChangedDto.NominationValue;
      LockedSellRate = nominationChangedDto.LockedSellRate;
      ReceivesOverhead = nominationChangedDto.ReceivesOverhead;
      ReceivesMargin = nominationChangedDto.ReceivesMargin;
      ReceivesPostAdjustment = nominationChangedDto.ReceivesPostAdjustments;
      ReceivesPreAdjustment = nominationChangedDto.ReceivesPreAdjustments;
      ReceivesHidden = nominationChangedDto.ReceivesHiddenItem;
      ReceivesRiskAndOpportunities = nominationChangedDto.ReceivesRiskAndOpportunities;
      ZeroSellText = nominationChangedDto.ZeroSellText;
   }

   /// <summary>
   /// Keeps each key and replaces its SpreadAllocationValueDto with that DTO's per-resource-type
   /// dictionary. For example, an entry id → dto, whose SpreadAllocationValueByResourceType holds
   /// one type at 10, becomes id → {that type: 10}.
   /// </summary>
   private static Dictionary<Guid, Dictionary<ResourceType, decimal?>> ToSpreadAllocationValueDictionary(
      Dictionary<Guid, SpreadAllocationValueDto> spreadAllocationValueById)
   {
      return spreadAllocationValueById.ToDictionaryWithCapacity(item => item.Key,
         item => item.Value.SpreadAllocationValueByResourceType);
   }

   /// <summary>
   /// This delegate has the constructor's signature, so code handed a Factory can build a model
   /// from a DTO without calling new.
   /// </summary>
   public delegate DirectCostScheduleItemSpreadResultModel Factory(DirectCostScheduleItemSpreadResultDto itemSpreadResultDto);
}
