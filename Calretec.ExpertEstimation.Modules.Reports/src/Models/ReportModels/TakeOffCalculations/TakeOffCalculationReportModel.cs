/*
 * One take-off set as printed: its name, reference and description, its calculation lines, and the
 * set's attribute names alongside the lines' attribute values.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;

public class TakeOffCalculationReportModel
{
    public string TakeOffName { get; set; }
    public string ReferenceName { get; set; }
    public string Description { get; set; }
    public IEnumerable<TakeOffCalculationLineReportModel> Lines { get; set; }
    public IEnumerable<string> AttributeNames { get; set; }
}
