/*
 * Lays out DevExpress code-allocation reports that bind to the model's "Items" collection and hand
 * band construction to subclasses through the abstract Build. The constructor stores the options,
 * sets the data source and member, then calls Build. Subclasses assemble their bands from the
 * table, header-cell and data-cell factories here. Numeric cells attach the Format handlers, which
 * read precision and zero-substitution settings from ReportInformation at print time.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;

public abstract class CodeAllocationsReportBase<TReportOptions> : ExpertEstimationReport
    where TReportOptions : CodeAllocationsReportOptionsBase
{
    #region Column Widths

    /// <summary>
    /// With Dpi at 254, layout units are tenths of a millimetre, so 2770 is a 277 mm wide table.
    /// </summary>
    protected const float ReportWidth = 2770F;
    /// <summary>
    /// These are cell Weights, which share a row's width in proportion. For example, a Large (0.35)
    /// cell beside a Small (0.175) cell gets 0.35/0.525 of 2770, about 1847 units.
    /// </summary>
    protected const double Small = 0.175;
    protected const double Medium = 0.250;
    protected const double MediumLarge = 0.27;
    protected const double Large = 0.35;
    protected const double ExtraLarge = 0.6;

    #endregion

    protected const float ReportDpi = 254F;
    protected const string AliceBlue = "AliceBlue";
    protected const string Transparent = "Transparent";
    protected readonly TReportOptions _options;

    /// <summary>
    /// Turns header text into a control name, so "Est Rate" becomes "EstRate".
    /// </summary>
    protected static readonly Regex _whitespacePattern = new("\\s+");

    protected CodeAllocationsReportBase(object model, TReportOptions options, ReportInfoModel reportInfoModel) :
        base(reportInfoModel)
    {
        // Build runs before any derived constructor body, so it can only rely on the options and
        // data binding set in the lines above it.
        _options = options;
        DataSource = model;
        DataMember = "Items";
        Build();
    }

    protected abstract void Build();

    protected static XRTable CreateTable(XRTableRow row, PaddingInfo? padding = null)
    {
        // Builds a single-row table of full report width and 40 units high. Rows alternate between
        // the RowData and RowData_OddRow styles. Unless the caller passes padding, it uses 2 units
        // left and right.
        return new XRTable
        {
            Dpi = ReportDpi,
            Padding = padding ?? new PaddingInfo(2, 2, 0, 0),
            SizeF = new System.Drawing.SizeF(ReportWidth, 40),
            EvenStyleName = "RowData",
            OddStyleName = "RowData_OddRow",
            StylePriority =
            {
                UseBackColor = true,
                UseFont = true
            },
            Rows =
            {
                row
            }
        };
    }

    protected static XRTableCell CreateColumnHeader(string columnName,
        TextAlignment alignment = TextAlignment.MiddleLeft, double widthSize = Large)
    {
        // Header cells stay single-line.
        return new XRTableCell
        {
            Dpi = ReportDpi,
            Multiline = false,
            Name = _whitespacePattern.Replace(columnName, string.Empty),
            Text = columnName,
            TextAlignment = alignment,
            Weight = widthSize
        };
    }

    protected static XRTableCell CreateCell(string name,
        TextAlignment alignment = TextAlignment.MiddleLeft,
        string? binding = null, BeforePrintEventHandler? formatEvent = null,
        bool useTextAlignment = false, double widthSize = Large)
    {
        // Without a binding, the cell binds to a field with the same name as the cell.
        // CreateCell("Quantity") evaluates "[Quantity]" at BeforePrint. useTextAlignment decides
        // whether this alignment wins over the style's.
        var cell = new XRTableCell
        {
            Dpi = ReportDpi,
            Multiline = true,
            Name = name,
            TextAlignment = alignment,
            Weight = widthSize,
            StylePriority =
            {
                UseTextAlignment = useTextAlignment
            },
            ExpressionBindings =
            {
                new ExpressionBinding("BeforePrint", "Text", $"[{binding ?? name}]")
            }
        };

        if (formatEvent != null)
        {
            cell.BeforePrint += formatEvent;
        }

        return cell;
    }

    protected static XRTableCell CreatePlaceholderCell(double widthSize = Large)
    {
        // Gives an empty-text header cell, used to fill a column so the headers keep the same
        // weights as the data rows.
        return CreateColumnHeader(string.Empty, TextAlignment.MiddleLeft, widthSize);
    }

    protected void FormatQuantity(object sender, CancelEventArgs eventArgs)
    {
        // Each Format handler only picks a rounding precision from ReportInformation and passes it
        // to FormatDecimal.
        FormatDecimal(sender, eventArgs, ReportInformation.RoundingQuantity);
    }

    protected void FormatRate(object sender, CancelEventArgs eventArgs)
    {
        FormatDecimal(sender, eventArgs, ReportInformation.RoundingRate);
    }

    protected void FormatTotal(object sender, CancelEventArgs eventArgs)
    {
        FormatDecimal(sender, eventArgs, ReportInformation.RoundingTotal);
    }

    protected void FormatPercentage(object sender, CancelEventArgs eventArgs)
    {
        FormatDecimal(sender, eventArgs, ReportInformation.RoundingPercentage);
    }

    protected void FormatDecimal(object sender, CancelEventArgs a, int precision)
    {
        // Zero replacement runs before formatting, and this flag is checked for every handler
        // routed here.
        if (ReportInformation.SubstituteZeroPercentageValues)
        {
            sender.ReplaceZeroValue(ReportInformation.ZeroValueReplacement);
        }

        // The same precision produces both the on-screen number format and the XLSX export format.
        sender.FormatAndRoundCellText(ReportExtensions.CreateNumberFormatString(precision),
            ReportExtensions.CreateXlsxFormatString(precision));
    }
}
