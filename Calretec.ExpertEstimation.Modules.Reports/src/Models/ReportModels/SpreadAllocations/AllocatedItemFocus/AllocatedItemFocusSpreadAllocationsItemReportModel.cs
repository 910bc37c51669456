/*
 * An allocated item in the allocated-item view, with its weighting mode, nullable allocation
 * totals, a hidden direct cost flag and its child allocations. The constructor sets Allocations to
 * an empty array, so an item with no allocations can be enumerated without a null check.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.AllocatedItemFocus
{
    public class AllocatedItemFocusSpreadAllocationsItemReportModel : SpreadAllocationItemReportModel
    {
        public AllocatedItemFocusSpreadAllocationsItemReportModel()
        {
            Allocations = Array.Empty<AllocatedItemFocusSpreadAllocationsChildItemReportModel>();
        }

        public string WeightingMode { get; set; }
        public decimal? TotalAllocatedPercentage { get; set; }
        public decimal? TotalAllocatedValue { get; set; }

        public bool IsHiddenDirectCostItem { get; set; }

        public AllocatedItemFocusSpreadAllocationsChildItemReportModel[] Allocations { get; set; }
    }
}
