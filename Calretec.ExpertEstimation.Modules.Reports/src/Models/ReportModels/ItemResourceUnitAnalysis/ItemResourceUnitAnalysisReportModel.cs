/*
 * Item resource-unit analysis report holding its rows, whether a unit was chosen, which unit, and
 * that unit's overall total.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ItemResourceUnitAnalysis
{
    public class ItemResourceUnitAnalysisReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<ItemResourceUnitAnalysisReportItemModel> Items { get; set; }

        public bool IsUnitSelected { get; set; }

        public string SelectedUnit { get; set; }

        public decimal? SelectedUnitTotal { get; set; }
    }
}
