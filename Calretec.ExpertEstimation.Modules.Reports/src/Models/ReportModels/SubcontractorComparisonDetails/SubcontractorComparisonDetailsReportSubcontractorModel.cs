/*
 * Holds one subcontractor's row within a comparison: selection, optional rank, notes, status, the
 * quoted, self-performing and independent estimate totals, and the overall total, percent
 * difference and factor.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;

public class SubcontractorComparisonDetailsReportSubcontractorModel : IFormatReportItems
{
    public bool IsSelected { get; set; }
    public int? Rank { get; set; }
    public string Name { get; set; }
    public string Notes { get; set; }
    public string Status { get; set; }
    public decimal? QuotedTotal { get; set; }
    public decimal? SelfPerformingTotal { get; set; }
    public decimal? IndependentCostEstimateTotal { get; set; }
    public decimal Total { get; set; }
    public decimal PercentDifference { get; set; }
    public decimal Factor { get; set; }
    public bool IsExcluded { get; set; }
    /// <summary>
    /// These formatting members are fixed: never bold, italic or underlined and no highlight, so
    /// IsExcluded is the only formatting state a caller can set.
    /// </summary>
    public bool IsBold => false;
    public bool IsItalics => false;
    public bool IsUnderlined => false;
    public Color? Highlight => null;
}
