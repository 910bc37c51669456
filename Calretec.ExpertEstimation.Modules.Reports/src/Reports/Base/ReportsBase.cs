/*
 * Base report that turns the rounding and display settings of a ReportInfoModel into format
 * strings once, at construction, and supplies event handlers for derived reports to attach to
 * cells, rows and tables. Cell handlers can first swap zero values for replacement text, then pass
 * both a print format and an Xlsx format to ReportExtensions. The table handler alternates
 * background colours using a line counter kept on the shared ReportInformation object.
 * InitializeComponent must run before DefineReportFormatStrings, which reads the RowData styles it
 * creates.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    public class ReportsBase : XtraReport
    {
        /// <summary>
        /// Not null after the protected constructor, because a null argument is replaced by a
        /// default ReportInfoModel.
        /// </summary>
        protected readonly ReportInfoModel ReportInformation;
        protected string FormatStringQuantity;
        protected string FormatStringRate;
        protected string FormatStringTotal;
        protected string FormatStringPercentage;
        protected string FormatStringDate;
        
        /// <summary>
        /// Format strings for Xlsx export, built from the same rounding values as the print strings
        /// above.
        /// </summary>
        protected string XlsxFormatStringQuantity;
        protected string XlsxFormatStringRate;
        protected string XlsxFormatStringTotal;
        protected string XlsxFormatStringPercentage;
        
        private System.ComponentModel.IContainer components = null;
        protected XRControlStyle GroupHeader;
        protected XRControlStyle HeaderRow;
        protected XRControlStyle ColumnHeaders;
        protected XRControlStyle RowData;
        protected XRControlStyle RowData_OddRow;
        protected XRControlStyle RowData_Totals;
        protected XRControlStyle CellData_Number;

        /// <summary>
        /// Only InitializeComponent runs here, so ReportInformation and the format strings stay
        /// null, and the formatting handlers read ReportInformation.
        /// </summary>
        private ReportsBase() {
            InitializeComponent();
        }

        protected ReportsBase(ReportInfoModel reportInfoModel) {
            // Must come first, because DefineReportFormatStrings reads RowData and writes
            // RowData_OddRow, which are created here.
            InitializeComponent();
            ReportInformation = reportInfoModel ?? new ReportInfoModel();
            DefineReportFormatStrings(ReportInformation);
        }
        
        private void DefineReportFormatStrings(ReportInfoModel reportInfoModel) {
            FormatStringQuantity = ReportExtensions.CreateNumberFormatString(reportInfoModel.RoundingQuantity);
            FormatStringRate = ReportExtensions.CreateNumberFormatString(reportInfoModel.RoundingRate);
            FormatStringTotal = ReportExtensions.CreateNumberFormatString(reportInfoModel.RoundingTotal);
            FormatStringPercentage = ReportExtensions.CreatePercentageFormatString(reportInfoModel.RoundingPercentage);
            
            XlsxFormatStringQuantity = ReportExtensions.CreateXlsxFormatString(reportInfoModel.RoundingQuantity);
            XlsxFormatStringRate = ReportExtensions.CreateXlsxFormatString(reportInfoModel.RoundingRate);
            XlsxFormatStringTotal = ReportExtensions.CreateXlsxFormatString(reportInfoModel.RoundingTotal);
            XlsxFormatStringPercentage = ReportExtensions.CreateXlsxPercentageFormatString(reportInfoModel.RoundingPercentage);

            FormatStringDate = reportInfoModel.DateFormat;
            
            // With alternation off, the odd-row style takes the plain row colour, so rows look the
            // same whichever of the two styles they use.
            if(!reportInfoModel.UseAlternatingBackground) {
                RowData_OddRow.BackColor = RowData.BackColor;
            }        
        }
        
        protected virtual void FormatCellQuantity(object sender, CancelEventArgs e) {
            FormatCell(sender, ReportInformation.SubstituteZeroQuantityValues, FormatStringQuantity, XlsxFormatStringQuantity);
        }
        
        protected virtual void FormatCellTotal(object sender, CancelEventArgs e) {
            FormatCell(sender, ReportInformation.SubstituteZeroTotalValues, FormatStringTotal, XlsxFormatStringTotal);
        }
        
        protected virtual void FormatCellRate(object sender, CancelEventArgs e) {
            FormatCell(sender, ReportInformation.SubstituteZeroRateValues, FormatStringRate, XlsxFormatStringRate);
        }
        
        protected virtual void FormatCellPercentage(object sender, CancelEventArgs e) {
            FormatCell(sender, ReportInformation.SubstituteZeroPercentageValues, FormatStringPercentage, XlsxFormatStringPercentage);
        }
                
        /// <summary>
        /// Zero replacement, when enabled, runs before formatting, and both steps act on the sender
        /// control.
        /// </summary>
        private void FormatCell(object sender, bool substituteZeroValues, string formatString, string xslxFormatString) {
            if (substituteZeroValues) {
                ReportExtensions.ReplaceZeroValue(sender, ReportInformation.ZeroValueReplacement);
            }

            ReportExtensions.FormatAndRoundCellText(sender, formatString, xslxFormatString);
        }

        public virtual void StyleRowBeforePrint(object sender, CancelEventArgs e) {
            // Any sender that is not a table row is ignored.
            if(sender is not XRTableRow row) return;
            XrTableRowFormatter.ApplyStyleInformation(row);
        }

        protected virtual void StyleTableBeforePrint(object sender, CancelEventArgs e) {
            // Despite its name, row is the XRTable that raised the event.
            if (sender is not XRTable row) return;
 
            // Turning off the style's back-colour priority lets the colour set here take effect.
            // For example, counter 1 gives RowData's colour and counter 2 gives RowData_OddRow's.
            if(ReportInformation.UseAlternatingBackground) {
                row.StylePriority.UseBackColor = false;
                row.BackColor = (ReportInformation.CurrentLineNumber % 2 == 1) ? RowData.BackColor : RowData_OddRow.BackColor;
            }
            // The count rises even when alternation is off. Because it lives on the shared
            // ReportInformation, numbering carries on across tables and across reports that share
            // that object.
            ReportInformation.CurrentLineNumber++;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            GroupHeader = new XRControlStyle();
            HeaderRow = new XRControlStyle();
            ColumnHeaders = new XRControlStyle();
            RowData = new XRControlStyle();
            RowData_OddRow = new XRControlStyle();
            RowData_Totals = new XRControlStyle();
            CellData_Number = new XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            GroupHeader.BackColor = System.Drawing.Color.LightSteelBlue;
            GroupHeader.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            GroupHeader.Name = "GroupHeader";
            GroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            HeaderRow.BorderColor = System.Drawing.Color.DarkBlue;
            HeaderRow.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            HeaderRow.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            HeaderRow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            HeaderRow.Name = "HeaderRow";
            HeaderRow.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            ColumnHeaders.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(255)))));
            ColumnHeaders.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            ColumnHeaders.ForeColor = System.Drawing.Color.DarkBlue;
            ColumnHeaders.Name = "ColumnHeaders";
            ColumnHeaders.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            ColumnHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            RowData.BackColor = System.Drawing.Color.Transparent;
            RowData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            RowData.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            RowData.Name = "RowData";
            RowData.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            RowData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            RowData_OddRow.BackColor = System.Drawing.Color.WhiteSmoke;
            RowData_OddRow.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            RowData_OddRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            RowData_OddRow.Name = "RowData_OddRow";
            RowData_OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            RowData_OddRow.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            RowData_Totals.BackColor = System.Drawing.Color.Transparent;
            RowData_Totals.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            RowData_Totals.BorderWidth = 1F;
            RowData_Totals.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            RowData_Totals.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            RowData_Totals.Name = "RowData_Totals";
            RowData_Totals.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 254F);
            RowData_Totals.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            CellData_Number.Font = new System.Drawing.Font("Arial", 8.25F);
            CellData_Number.Name = "CellData_Number";
            CellData_Number.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            Dpi = 254F;
            Font = new System.Drawing.Font("Arial", 8.25F);
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            Version = "16.2";
            ((System.ComponentModel.ISupportInitialize)this).EndInit();

        }
        #endregion
    }
}
