/*
 * Turns the code-allocation base into a cost-schedule layout built from six rows supplied by
 * subclasses. Build puts column headers in the page header and the schedule row in the report's
 * existing detail band. It then adds a level-0 detail report over each item's
 * AdditionalAllocations. When ShowCostEstimateLines is set, it also adds a level-1 detail report
 * over CostEstimateAllocations, with its own header and footer. Subclasses can use
 * StyleDetailBandRowBeforePrint as a BeforePrint handler to style rows.
 */
using System;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;

public abstract class CostScheduleCodeAllocationsReportBase<TReportOptions> : CodeAllocationsReportBase<TReportOptions>
    where TReportOptions : CodeAllocationsReportOptionsBase
{
    #region Column Widths

    /// <summary>
    /// Like the base sizes, these are relative cell Weights within a row, not absolute widths.
    /// </summary>
    protected const double ItemNumberWidth = 0.17;
    protected const double LineNumberWidth = 0.17;
    protected const double DescriptionWidth = 0.6;
    protected const double FormulaWidth = 0.25;
    protected const double QuantityWidth = 0.175;
    protected const double UnitWidth = 0.175;
    protected const double ResourceWidth = 0.27;
    protected const double EstRateWidth = 0.27;
    protected const double EstTotalWidth = 0.27;
    protected const double SellTotalWidth = 0.27;
    protected const double CodeNameWidth = 0.35;
    protected const double CodeCostWidth = 0.22;
    protected const double CodeIncomeWidth = 0.22;

    #endregion

    protected CostScheduleCodeAllocationsReportBase(object model, TReportOptions options,
        ReportInfoModel reportInfoModel) : base(model, options, reportInfoModel)
    {
    }

    protected abstract XRTableRow CreateCostEstimateHeaderRow();
    protected abstract XRTableRow CreateCostEstimateFooterRow();
    protected abstract XRTableRow CreateCostScheduleHeaderRow();
    protected abstract XRTableRow CreateCostScheduleRow();
    protected abstract XRTableRow CreateCostEstimateRow();
    protected abstract XRTableRow CreateCostCodeDetailRow();

    /// <summary>
    /// The detail band is filled first, and the nested reports are added afterwards with explicit
    /// levels. Under each item, the additional allocations (level 0) therefore print before the
    /// estimate allocations (level 1).
    /// </summary>
    protected override void Build()
    {
        // create cost schedule headers and rows
        CreateCostScheduleColumnHeaders();
        CreateCostScheduleReport();
        

        CreateCostCostDetailBand();

        if (_options.ShowCostEstimateLines)
        {
            CreateCostEstimateReport();
        }
    }

    private void CreateCostScheduleColumnHeaders()
    {
        // The header table is 50 units high and sits 50 units down in the page header, so it
        // repeats on every page.
        var row = CreateColumnHeaderTable("CostScheduleRowHeaders", CreateCostScheduleHeaderRow());
        row.LocationF = new System.Drawing.Point(0, 50);
        PageHeader.Controls.Add(row);
    }

    private static XRTable CreateColumnHeaderTable(string name, XRTableRow tableRow, System.Drawing.SizeF? size = null) =>
        new XRTable
        {
            Dpi = ReportDpi,
            Name = name,
            SizeF = size ?? new System.Drawing.SizeF(ReportWidth, 50),
            StyleName = "ColumnHeaders",
            Rows =
            {
                tableRow
            }
        };


    private void CreateCostScheduleReport()
    {
        // The detail band must already be in the report's bands; if it is missing, Build throws.
        var detailBand = Bands.FirstOrDefault(band => band is DetailBand) as DetailBand;
        if (detailBand == null)
        {
            throw new ExpertEstimationException("Detail band not found");
        }

        // Keeps each item row on the same page as its nested allocation reports.
        detailBand.KeepTogetherWithDetailReports = true;
        detailBand.Controls.Add(CreateTable(CreateCostScheduleRow()));
    }
    
    private void CreateCostCostDetailBand()
    {
        // "Items.AdditionalAllocations" walks from the current item into its allocations. The
        // Visible binding hides the band when an item has none, even though PrintOnEmptyDataSource
        // is true.
        var detailReportBand = new DetailReportBand
        {
            Dpi = ReportDpi,
            Level = 0,
            Name = "CostCodeDetailDetailReportBand",
            DataSource = DataSource,
            DataMember = "Items.AdditionalAllocations",
            ExpressionBindings =
            {
                new ExpressionBinding("BeforePrint", "Visible", "[AdditionalAllocations].Count() > 0")
            },
            ReportPrintOptions =
            {
                PrintOnEmptyDataSource = true
            },
            Bands =
            {
                CreateCostCodeDetailBand()
            }
        };
        Bands.Add(detailReportBand);
    }

    private void CreateCostEstimateReport()
    {
        // The estimate header and footer tables are 9 units (0.9 mm) high, and each band takes its
        // height from its table.
        var headerRow = CreateColumnHeaderTable("CostEstimateRowHeaders", CreateCostEstimateHeaderRow(),
            new System.Drawing.SizeF(ReportWidth, 9));
        var reportHeaderBand = new ReportHeaderBand
        {
            HeightF = headerRow.HeightF,
            KeepTogether = true
        };
        reportHeaderBand.Controls.Add(headerRow);

        var footerRow = CreateColumnHeaderTable("CostEstimateRowFooters", CreateCostEstimateFooterRow(),
            new System.Drawing.SizeF(ReportWidth, 9));
        var reportFooterBand = new ReportFooterBand
        {
            HeightF = footerRow.HeightF,
            Controls =
            {
                footerRow
            }
        };

        // Unlike the level-0 report, this one does not print on an empty source. Together with the
        // Visible binding, that keeps an item's header and footer from printing when it has no
        // estimate allocations.
        var detailReportBand = new DetailReportBand
        {
            Dpi = ReportDpi,
            Level = 1,
            Name = "CostEstimateDetailReportBand",
            DataSource = DataSource,
            DataMember = "Items.CostEstimateAllocations",
            ExpressionBindings =
            {
                new ExpressionBinding("BeforePrint", "Visible", "[CostEstimateAllocations].Count() > 0")
            },
            ReportPrintOptions =
            {
                PrintOnEmptyDataSource = false
            },
            Bands =
            {
                reportHeaderBand,
                CreateCostEstimateDetailBand(),
                reportFooterBand
            }
        };
        Bands.Add(detailReportBand);
    }

    private DetailBand CreateCostEstimateDetailBand()
    {
        // The 50.8 indent is 5.08 mm at 254 DPI. Zero padding replaces the 2-unit default from
        // CreateTable.
        return new DetailBand
        {
            Dpi = ReportDpi,
            HeightF = 40.0F,
            Name = "CostEstimateDetailBand",
            HierarchyPrintOptions =
            {
                Indent = 50.8F
            },
            Controls =
            {
                CreateTable(CreateCostEstimateRow(), new PaddingInfo(0, 0, 0, 0))
            }
        };
    }
    
    private DetailBand CreateCostCodeDetailBand()
    {
        // Same layout as the estimate band, but it holds the cost-code row for the level-0 report.
        return new DetailBand
        {
            Dpi = ReportDpi,
            HeightF = 40.0F,
            Name = "CostCodeDetailBand",
            HierarchyPrintOptions =
            {
                Indent = 50.8F
            },
            Controls =
            {
                CreateTable(CreateCostCodeDetailRow(), new PaddingInfo(0, 0, 0, 0))
            }
        };
    }
    
    protected void StyleDetailBandRowBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Senders that are not table rows are ignored, so this handler is only useful on
        // XRTableRow controls.
        if (sender is not XRTableRow row)
        {
            return;
        }

        XrTableRowFormatter.ApplyStyleInformation<DetailReportBand>(row);
    }
}
