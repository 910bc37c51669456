/*
 * Builds a DevExpress report that lists resources with their type, rates, unit, project usage and
 * allocated code. Build runs three steps in order. It puts a column header table in the page
 * header. It adds a group header band keyed on ResourceType. It fills the existing detail band
 * with one bound data row. The width constants are shared by all three rows, so their columns line
 * up.
 */
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;

public sealed class ResourceCodeAllocationsReport : CodeAllocationsReportBase<ResourceCodeAllocationsReportOptions>
{
    /// <summary>
    /// Each row passes the same constant for the same column, so changing a value here moves that
    /// column in the header, group header and data rows together.
    /// </summary>
    private const double NameWidth = 0.39;
    private const double DescriptionWidth = 0.63;
    private const double TypeCategoryWidth = 0.46;
    private const double BaseRateWidth = 0.24;
    private const double CalculatedRateWidth = 0.28;
    private const double UnitWidth = 0.11;
    private const double UseInProjectWidth = 0.24;
    private const double ValueInProjectWidth = 0.28;
    private const double AllocatedCodeWidth = 0.35;

    public ResourceCodeAllocationsReport(
        ResourceCodeAllocationsReportModel model,
        ResourceCodeAllocationsReportOptions options,
        ReportInfoModel reportInfoModel
    ) : base(model, options, reportInfoModel)
    {
    }

    /// <summary>
    /// Header captions are added in the same order as the data cells in CreateResourceRow;
    /// reordering one list without the other would put captions over the wrong values.
    /// </summary>
    private XRTableRow CreateResourceHeaderRow()
    {
        // A Dpi of 254 means sizes are in tenths of a millimetre.
        var tableRow = new XRTableRow
        {
            Dpi = 254f,
            Name = "ResourceHeader",
            Weight = 1
        };

        tableRow.Cells.AddRange([
            CreateColumnHeader("Resource Name", TextAlignment.MiddleLeft, NameWidth),
            CreateColumnHeader("Description", TextAlignment.MiddleLeft, DescriptionWidth),
            CreateColumnHeader("Type \\ Category", TextAlignment.MiddleLeft, TypeCategoryWidth),
            CreateColumnHeader("Use In Project", TextAlignment.MiddleRight, UseInProjectWidth),
            CreateColumnHeader("Unit", TextAlignment.MiddleLeft, UnitWidth),
            CreateColumnHeader("Base Rate", TextAlignment.MiddleRight, BaseRateWidth),
            CreateColumnHeader("Calculated Rate", TextAlignment.MiddleRight, CalculatedRateWidth),
            CreateColumnHeader("Value In Project", TextAlignment.MiddleRight, ValueInProjectWidth),
            CreateColumnHeader("Code", TextAlignment.MiddleLeft, AllocatedCodeWidth)
        ]);

        return tableRow;
    }

    /// <summary>
    /// Builds the single detail row that is repeated for every resource record; even and odd rows
    /// get the alternating RowData styles.
    /// </summary>
    private XRTableRow CreateResourceRow()
    {
        var tableRow = new XRTableRow
        {
            Dpi = 254f,
            Name = "RowDataRow",
            Weight = 1,
            EvenStyleName = "RowData",
            OddStyleName = "RowData_OddRow"
        };

        // Evaluated before each row prints: a resource with at least one CostEstimateAllocations
        // entry gets an AliceBlue background, and a count of 0 gives Transparent.
        tableRow.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "BackColor",
            "Iif([CostEstimateAllocations].Count() > 0, 'AliceBlue', 'Transparent')"));

        // Each cell binds to the named field of the current record, in the same order as the
        // header captions.
        tableRow.Cells.AddRange([
            CreateCell("Resource", TextAlignment.MiddleLeft, widthSize: NameWidth),
            CreateCell("Description", TextAlignment.MiddleLeft, widthSize: DescriptionWidth),
            CreateCell("TypeCategory", TextAlignment.MiddleLeft, widthSize: TypeCategoryWidth),
            CreateCell("UseInProject", TextAlignment.MiddleRight, formatEvent: FormatRate, widthSize: UseInProjectWidth),
            CreateCell("Unit", TextAlignment.MiddleLeft, widthSize: UnitWidth),
            CreateCell("BaseRate", TextAlignment.MiddleRight, formatEvent: FormatTotal, widthSize: BaseRateWidth),
            CreateCell("CalculatedRate", TextAlignment.MiddleRight, formatEvent: FormatQuantity,
                widthSize: CalculatedRateWidth),
            CreateCell("ValueInProject", TextAlignment.MiddleRight, formatEvent: FormatTotal, widthSize: ValueInProjectWidth),
            CreateCell("AllocatedCode", TextAlignment.MiddleLeft, formatEvent: FormatTotal, widthSize: AllocatedCodeWidth)
        ]);

        return tableRow;
    }

    /// <summary>
    /// Headers must exist before the detail band is filled; CreateResourceReport throws if no
    /// detail band is present in Bands.
    /// </summary>
    protected override void Build()
    {
        CreateResourceColumnHeaders();
        CreateResourceGroupHeader();
        CreateResourceReport();
    }

    /// <summary>
    /// The group header shows only the ResourceType value, under the Type \ Category column;
    /// placeholder cells fill the other columns at the same widths so they stay aligned.
    /// </summary>
    private void CreateResourceGroupHeader()
    {
        var tableRow = new XRTableRow
        {
            Dpi = 254f,
            Name = "GroupHeaderRow",
            Weight = 1,
            StyleName = "ColumnHeaders"
        };

        tableRow.Cells.AddRange([
            CreatePlaceholderCell(NameWidth),
            CreatePlaceholderCell(DescriptionWidth),
            CreateCell("ResourceType", TextAlignment.MiddleLeft, widthSize: TypeCategoryWidth),
            CreatePlaceholderCell(UseInProjectWidth),
            CreatePlaceholderCell(UnitWidth),
            CreatePlaceholderCell(BaseRateWidth),
            CreatePlaceholderCell(CalculatedRateWidth),
            CreatePlaceholderCell(ValueInProjectWidth),
            CreatePlaceholderCell(AllocatedCodeWidth)
        ]);

        var table = CreateTable(tableRow);

        var resourceTypeGroupHeader = new GroupHeaderBand
        {
            HeightF = 20
        };
        // Detail rows are grouped by ResourceType, so each run of resources sharing a type prints
        // beneath one header row.
        resourceTypeGroupHeader.GroupFields.Add(new GroupField("ResourceType"));
        resourceTypeGroupHeader.Controls.Add(table);

        Bands.Add(resourceTypeGroupHeader);
    }

    private void CreateResourceColumnHeaders()
    {
        var table = CreateColumnHeaderTable("CostScheduleRowHeaders", CreateResourceHeaderRow());
        PageHeader.Controls.Add(table);
    }

    /// <summary>
    /// Places the header table 50 units from the top of the page header, spanning the full
    /// ReportWidth and 50 units tall.
    /// </summary>
    private static XRTable CreateColumnHeaderTable(string name, XRTableRow tableRow)
    {
        var table = new XRTable
        {
            Dpi = 254f,
            Name = name,
            SizeF = new SizeF(ReportWidth, 50f),
            LocationF = new Point(0, 50),
            StyleName = "ColumnHeaders"
        };

        table.Rows.Add(tableRow);

        return table;
    }

    private void CreateResourceReport()
    {
        // The detail band is looked up, not created; if none is found, an
        // ExpertEstimationException is thrown.
        if (Bands.FirstOrDefault(band => band is DetailBand) is not DetailBand detailBand)
        {
            throw new ExpertEstimationException("Detail band not found");
        }

        // Asks DevExpress to keep the detail band on the same page as its detail reports where
        // possible.
        detailBand.KeepTogetherWithDetailReports = true;

        detailBand.Controls.Add(CreateTable(CreateResourceRow()));
    }
}
