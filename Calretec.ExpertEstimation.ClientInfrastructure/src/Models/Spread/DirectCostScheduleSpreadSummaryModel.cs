/*
 * Holds schedule-wide spread results: calculation status, counts of unfinished items, estimated
 * and sell totals, tax, and each spread component as a single decimal. There is no constructor
 * logic. UpdateFromDto overwrites all nineteen properties from a summary DTO, so one instance can
 * be kept and refreshed in place.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread;
using Calretec.ExpertEstimation.Dtos.Spread;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;

public class DirectCostScheduleSpreadSummaryModel : IDirectCostScheduleSummaryResultModel
{
   public bool HasSpreadCalculationBeenPerformed { get; set; }
   public int UnfinishedDirectCostScheduleItemCount { get; set; }
   public int UnfinishedOverheadCostScheduleItemCount { get; set; }
   public int UnfinishedGroupResourceCount { get; set; }
   public DateTimeOffset? DateLastCalculated { get; set; }
   public decimal EstimatedTotal { get; set; }
   public decimal EstimatedTotalInclEscalation { get; set; }
   public decimal EstimatedTotalExcludingHidden { get; set; }
   public decimal? SellTotal { get; set; }
   /// <summary>
   /// Unlike the per-item model, where each spread is a map per resource type, the summary holds
   /// each spread component as one nullable total.
   /// </summary>
   public decimal? HiddenItemSpread { get; set; }
   public decimal? OverheadSpread { get; set; }
   public decimal? RiskAndOpportunitySpread { get; set; }
   public decimal? PreMarginAdjustmentSpread { get; set; }
   public decimal? MarginSpread { get; set; }
   public decimal? PostMarginAdjustmentSpread { get; set; }
   public decimal? EffectiveMarkup { get; set; }
   public decimal? SellTotalIncludingTax { get; set; }
   public decimal? TaxAmount { get; set; }
   public decimal? CvPercentage { get; set; }

   /// <summary>
   /// Nothing is merged: each value is copied straight across, so a null component in the DTO also
   /// clears the previous value here.
   /// </summary>
   public void UpdateFromDto(DirectCostScheduleSummaryDto summaryResultsDto)
   {
      HasSpreadCalculationBeenPerformed = summaryResultsDto.HasSpreadCalculationBeenPerformed;
      UnfinishedDirectCostScheduleItemCount = summaryResultsDto.UnfinishedDirectCostScheduleItemCount;
      UnfinishedOverheadCostScheduleItemCount = summaryResultsDto.UnfinishedOverheadCostScheduleItemCount;
      UnfinishedGroupResourceCount = summaryResultsDto.UnfinishedGroupResourceCount;
      DateLastCalculated = summaryResultsDto.DateLastCalculated;
      EstimatedTotal = summaryResultsDto.EstimatedTotal;
      EstimatedTotalInclEscalation = summaryResultsDto.EstimatedTotalInclEscalation;
      EstimatedTotalExcludingHidden = summaryResultsDto.EstimatedTotalExcludingHidden;
      SellTotal = summaryResultsDto.SellTotal;
      HiddenItemSpread = summaryResultsDto.HiddenItemSpread;
      OverheadSpread = summaryResultsDto.OverheadSpread;
      RiskAndOpportunitySpread = summaryResultsDto.RiskAndOpportunitySpread;
      PreMarginAdjustmentSpread = summaryResultsDto.PreMarginAdjustmentSpread;
      MarginSpread = summaryResultsDto.MarginSpread;
      PostMarginAdjustmentSpread = summaryResultsDto.PostMarginAdjustmentSpread;
      EffectiveMarkup = summaryResultsDto.EffectiveMarkup;
      SellTotalIncludingTax = summaryResultsDto.SellTotalIncludingTax;
      TaxAmount = summaryResultsDto.TaxAmount;
      CvPercentage = summaryResultsDto.CvPercentage;
   }
}
