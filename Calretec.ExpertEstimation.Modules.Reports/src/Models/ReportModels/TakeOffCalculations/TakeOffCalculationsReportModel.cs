/*
 * Root of the take-off calculations report, adding the sequence of take-off sets to the
 * ExpertEstimationReportModel base.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;

public class TakeOffCalculationsReportModel : ExpertEstimationReportModel
{
    public IEnumerable<TakeOffCalculationReportModel> TakeOffSets { get; set; }
}
