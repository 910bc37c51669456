/*
 * Prints a spread allocation report where each overhead focus item gets a row followed by its
 * allocation rows; the layout's BeforePrint handlers for quantity, rate, total, percentage and row
 * style all defer to the base report.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadAllocations.OverheadFocus;

public partial class OverheadFocusSpreadAllocationReport : ExpertEstimationReport
{
    public OverheadFocusSpreadAllocationReport(SpreadAllocationsReportModel reportModel) : base(reportModel)
    {
        InitializeComponent();

        // Wrapping the model in a one-element array runs the report once over it. This must follow
        // InitializeComponent, which sets a type-only data source.
        DataSource = new[] { reportModel };
    }

    protected override void FormatCellQuantity(object sender, CancelEventArgs e) =>
        base.FormatCellQuantity(sender, e);

    protected override void FormatCellRate(object sender, CancelEventArgs e) =>
        base.FormatCellRate(sender, e);

    protected override void FormatCellTotal(object sender, CancelEventArgs e) =>
        base.FormatCellTotal(sender, e);

    protected override void FormatCellPercentage(object sender, CancelEventArgs e) =>
        base.FormatCellPercentage(sender, e);

    public override void StyleRowBeforePrint(object sender, CancelEventArgs e) =>
        base.StyleRowBeforePrint(sender, e);
}
