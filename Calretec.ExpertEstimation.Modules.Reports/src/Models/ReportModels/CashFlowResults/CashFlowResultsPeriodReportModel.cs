/*
 * Builds one cash-flow report period from the daily result DTOs that fall in it, for display
 * through ICashFlowPeriodResultViewModel. The constructor stores the period number and end date,
 * then CreatePeriodResult sums each resource type's daily totals and the income across all DTOs.
 * Accrued figures come only from the DTO with the latest date. The cost, accrual and delta totals
 * are expression-bodied, so they are recomputed from the stored values on every read.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CashFlowResults
{
    public class CashFlowResultsPeriodReportModel : ICashFlowPeriodResultViewModel
    {
        public CashFlowResultsPeriodReportModel(int periodNumber, DateTime periodEndDate, CashFlowResultPeriodReportDto[] dailyDtos)
        {
            PeriodNumber = periodNumber;
            PeriodEndDate = periodEndDate;
            // CreatePeriodResult needs a non-empty array in which exactly one DTO has the latest
            // PeriodEndDate; otherwise Max or Single throws InvalidOperationException.
            CreatePeriodResult(dailyDtos);
        }

        private void CreatePeriodResult(CashFlowResultPeriodReportDto[] dailyDtos)
        {
            // Days without an entry for a resource type are filtered out, because reading a
            // missing key through the indexer would throw KeyNotFoundException. For example,
            // Labour values of 100 and 50 on two days, plus a third day with no Labour key, give
            // 150.
            TotalLabour = dailyDtos.Where(d => d.ResourceTypeTotals.ContainsKey(ResourceType.Labour))
                                   .Sum(d => d.ResourceTypeTotals[ResourceType.Labour]);
            TotalMaterial = dailyDtos.Where(d => d.ResourceTypeTotals.ContainsKey(ResourceType.Material))
                                   .Sum(d => d.ResourceTypeTotals[ResourceType.Material]);
            TotalPlant = dailyDtos.Where(d => d.ResourceTypeTotals.ContainsKey(ResourceType.Plant))
                                   .Sum(d => d.ResourceTypeTotals[ResourceType.Plant]);
            TotalSubcontract = dailyDtos.Where(d => d.ResourceTypeTotals.ContainsKey(ResourceType.Subcontract))
                                   .Sum(d => d.ResourceTypeTotals[ResourceType.Subcontract]);
            TotalOther = dailyDtos.Where(d => d.ResourceTypeTotals.ContainsKey(ResourceType.Other))
                                   .Sum(d => d.ResourceTypeTotals[ResourceType.Other]);

            // The latest date is taken from the DTOs, not from the periodEndDate constructor
            // argument, and accrued values are read from that one DTO instead of being summed.
            var maxDate = dailyDtos.Max(d => d.PeriodEndDate);

            AccruedLabour = dailyDtos.Single(r => r.PeriodEndDate == maxDate).AccruedResourceTypeTotals.GetValueOrDefault(ResourceType.Labour);
            AccruedMaterial = dailyDtos.Single(r => r.PeriodEndDate == maxDate).AccruedResourceTypeTotals.GetValueOrDefault(ResourceType.Material);
            AccruedPlant = dailyDtos.Single(r => r.PeriodEndDate == maxDate).AccruedResourceTypeTotals.GetValueOrDefault(ResourceType.Plant);
            AccruedSubcontract = dailyDtos.Single(r => r.PeriodEndDate == maxDate).AccruedResourceTypeTotals.GetValueOrDefault(ResourceType.Subcontract);
            AccruedOther = dailyDtos.Single(r => r.PeriodEndDate == maxDate).AccruedResourceTypeTotals.GetValueOrDefault(ResourceType.Other);

            var dtoReport = dailyDtos.Single(r => r.PeriodEndDate == maxDate);
            IncomeAccrual = dtoReport.AccruedIncome;
            TotalIncome = dailyDtos.Sum(d => d.TotalIncome);
        }

        public decimal TotalCostAccrued => AccruedLabour + AccruedMaterial + AccruedPlant + AccruedSubcontract + AccruedOther;
        /// <summary>
        /// This is the net accrual. With IncomeAccrual 500 and accrued costs of 300 it gives 200.
        /// IncomeAccrual has a public setter, so assigning it later changes this result.
        /// </summary>
        public decimal TotalAccrual => IncomeAccrual - TotalCostAccrued;
        /// <summary>
        /// Income minus cost for the period, using the summed TotalIncome and TotalCost rather than
        /// the accrued figures.
        /// </summary>
        public decimal PeriodDelta => TotalIncome - TotalCost;

        public int PeriodNumber { get; private set; }
        public DateTime PeriodEndDate { get; private set; }
        public decimal TotalLabour { get; private set; }
        public decimal TotalMaterial { get; private set; }
        public decimal TotalPlant { get; private set; }
        public decimal TotalSubcontract { get; private set; }
        public decimal TotalOther { get; private set; }
        public decimal AccruedLabour { get; private set; }
        public decimal AccruedMaterial { get; private set; }
        public decimal AccruedPlant { get; private set; }
        public decimal AccruedSubcontract { get; private set; }
        public decimal AccruedOther { get; private set; }
        public decimal TotalCost => TotalLabour + TotalMaterial + TotalPlant + TotalSubcontract + TotalOther;
        public decimal TotalIncome { get; private set; }
        public decimal IncomeAccrual { get; set; }
        /// <summary>
        /// Nothing in this class sets it, so it stays 0 until it is assigned through its public
        /// setter.
        /// </summary>
        public decimal CumulativeTotal { get; set; }
    }
}
