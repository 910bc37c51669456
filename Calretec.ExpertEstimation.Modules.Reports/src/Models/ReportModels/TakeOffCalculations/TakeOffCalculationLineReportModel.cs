/*
 * One line of a take-off calculation report: line number, comment, formula, total, define text and
 * a sequence of attribute values, with bold, italic, underline, highlight and exclusion all
 * settable for formatting.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;

public class TakeOffCalculationLineReportModel : IFormatReportItems
{
    public int LineNumber { get; set; }
    public string Comment { get; set; }
    public string Formula { get; set; }
    public string Total { get; set; }
    public string Define { get; set; }
    public IEnumerable<string> AttributeValues { get; set; }
    public bool IsExcluded { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalics { get; set; }
    public bool IsUnderlined { get; set; }
    public Color? Highlight { get; set; }
}
