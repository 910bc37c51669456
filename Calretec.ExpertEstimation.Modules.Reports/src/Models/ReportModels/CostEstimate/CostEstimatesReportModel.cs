/*
 * Top-level cost estimates report: the schedule items, resource type names, unit and user-defined
 * columns to display, the item note image mode, and flags for showing estimates and experimental
 * generation.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Modules.Reports.Enums;
    public class CostEstimatesReportModel : ExpertEstimationReportModel
    {
        public IList<CostScheduleItemReportModel> Items { get; set; }
        public IList<string> ResourceTypeNames { get; set; }
        public bool ShowCostEstimate { get; set; }
        public string[] DisplayedUnitColumns { get; set; }
        public ISet<string> UserDefinedColumns { get; set; }
        public ItemNotesImageMode ItemNotesImageMode { get; set; }
        public bool GenerateInExperimentalMode { get; set; }
    }
}
