/*
 * Top-level code set values report: its name, description and codes, plus the unit and carbon
 * factor columns to display, whose names and ids key each item's total lookups.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues
{
    public class CodeSetReportModel : ExpertEstimationReportModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IReadOnlyCollection<CodeSetReportItemModel> Codes { get; set; }
        public string[] DisplayedUnitColumns { get; set; }
        public IReadOnlyCollection<IHaveIdAndName> DisplayedCarbonFactorColumns { get; set; }
    }
}
