/*
 * Describes a matrix item in the cost estimate report: the matrix and item names, the cost
 * estimate lines and their calculation mode.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

    public class MatrixItemReportModel
    {
        public IList<CostEstimateLineReportModel> CostEstimateLines { get; set; }

        public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }

        public string MatrixName { get; set; }

        public string MatrixItemName { get; set; }
    }
}
