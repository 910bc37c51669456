/*
 * One allocation row under a direct item in the direct view: the share given as a nullable
 * percentage and a nullable value, plus a hidden item flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus
{
    public class DirectFocusSpreadAllocationsChildItemReportModel : SpreadAllocationItemReportModel
    {
        public decimal? AllocatedPercentage { get; set; }
        public decimal? AllocationValue { get; set; }

        public bool IsHiddenDirectItem { get; set; }
    }
}
