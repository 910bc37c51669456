/*
 * A direct item in the direct view, with child allocations that start as an empty array.
 * TotalAllocatedValue is not nullable, so the formatted text is always a number in the current
 * culture's format, unless IsInvalid is set, in which case it is the fixed invalid text.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.DirectFocus
{
    public class DirectFocusSpreadAllocationsItemReportModel : SpreadAllocationItemReportModel
    {
        public DirectFocusSpreadAllocationsItemReportModel()
        {
            Allocations = Array.Empty<DirectFocusSpreadAllocationsChildItemReportModel>();
        }

        public string TotalAllocatedValueFormatted => IsInvalid ? "Invalid Allocation" : TotalAllocatedValue.ToString();
        public decimal TotalAllocatedValue { get; set; }

        public DirectFocusSpreadAllocationsChildItemReportModel[] Allocations { get; set; }
        public bool IsInvalid { get; set; }
    }
}
