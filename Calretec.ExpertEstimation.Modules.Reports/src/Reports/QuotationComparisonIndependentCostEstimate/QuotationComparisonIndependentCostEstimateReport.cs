/*
 * Builds a DevExpress report for one QuotationComparisonIndependentCostEstimateReportModel, with
 * nested bands for each quoter's independent cost estimate items, resource list, unit summaries
 * and group-resource cost estimate lines. The constructor binds the model as a one-row data
 * source, hooks BeforePrint handlers that hide bands, and hooks number formatting onto individual
 * cells. Most visibility handlers read the quoter row currently printing in QuotersDetailReport
 * and combine it with the model's CostEstimateLineVisibility, ShowResourceList and
 * UnitsToSummarise settings. The group-resource handler instead reads the current estimate line
 * and swaps in a fresh subreport for it. After printing finishes, the page is resized to A4.
 */
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters;
using Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource;
using System;
using System.Linq;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonIndependentCostEstimate
{
    public partial class QuotationComparisonIndependentCostEstimateReport : ExpertEstimationReport
    {
        /// <summary>
        /// Kept so the BeforePrint handlers can read report-wide settings (visibility mode,
        /// resource-list flag, units to summarise) while printing; the per-quoter data comes from
        /// the band rows instead.
        /// </summary>
        private readonly QuotationComparisonIndependentCostEstimateReportModel _reportModel;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private TopMarginBand TopMarginMain;
        private BottomMarginBand BottomMarginMain;
        private DetailBand DetailMain;
        private DetailReportBand ComparisonDetailReport;
        private DetailBand ComparisonItem;
        /// <summary>
        /// Iterates the quoters; its current row is what the unit-summary, estimate-item,
        /// summary-footer and resource-list handlers cast to
        /// QuotationComparisonIndependentCostEstimateQuoterModel to decide whether to print.
        /// </summary>
        private DetailReportBand QuotersDetailReport;
        private DetailBand QuoterDetail;
        private XRTableRow xrTableRow1;
        private XRTableCell xrQuoterNameTableCell1;
        private XRTableCell xrQuoterNotesTableCell2;
        /// <summary>
        /// Its current row is read by GroupResourceDetailReportBeforePrint as a
        /// CostEstimateLineReportModel, so the group-resource band reflects whichever estimate line
        /// is printing.
        /// </summary>
        private DetailReportBand IndependentCostEstimateItemsDetail;
        private DetailBand IndependentCostEstimateItemDetail;
        private XRTableRow xrTableRow2;
        private XRTableCell iceLineNumberTableCell;
        private XRTableCell xrTableCell5;
        private XRTableCell iceProductionTableCell;
        private XRTableCell xrTableCell7;
        private XRTableCell iceResourceRateTableCell;
        private XRTableCell iceMaterialTableCell;
        private XRTableCell iceSubcontractTableCell;
        private XRTableCell iceOtherTableCell;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell33;
        private XRTableCell iceResourceUnitTableCell;
        private XRTableCell iceResourceQuantityTableCell;
        private XRTableCell iceNumberTableCell;
        private XRTableCell iceLabourTableCell;
        private XRTableCell icePlantTableCell;
        private XRTableCell iceTotalTableCell;
        private XRTableCell xrTableCell23;
        private DetailReportBand ResourceListDetailReport;
        private DetailBand ResourceListItemDetail;
        private ReportHeaderBand ResourceListReportHeader;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private ReportFooterBand IndependentCostEstimateSummary;
        private XRTableRow xrTableRow9;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCell57;
        private XRTableCell summaryPlantSumTableCell;
        private XRTableCell summarySubcontractSumTableCell;
        private XRTableCell summaryOtherSumTableCell;
        private XRTableCell summaryTotalSumTableCell;
        private XRTableCell summaryLabourSumTableCell;
        private XRTableCell summaryMaterialSumTableCell;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell37;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell3;
        private DetailReportBand PlaceholderDetailReport3;
        private DetailBand Detail5;
        private DetailReportBand UnitSummariesDetailReport;
        private DetailBand UnitSummaryDetailItem;
        private ReportHeaderBand ReportHeader;
        private DetailReportBand GroupResourceDetailReport;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader1;
        /// <summary>
        /// Its ReportSource is replaced with a new subreport each time the group-resource band
        /// prints.
        /// </summary>
        private XRSubreport subGroupResourceCostEstimateLine;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell34;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell73;
        private XRTable xrTable5;
        private XRTableRow xrTableRow10;
        private XRTableCell xrTableCell72;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrUsUnitTableCell77;
        private XRTableCell xrUsQuantityTableCell80;
        private XRTableCell xrUsRateTableCell82;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell85;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell88;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell90;
        private XRTableRow xrTableRow13;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell91;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell93;
        private XRTableCell xrTableCell94;
        private XRTableCell xrTableCell95;
        private XRTableCell xrTableCell96;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell98;
        private XRTableCell xrTableCell99;
        private XRTableCell xrTableCell100;
        private XRTableCell xrTableCell101;
        private XRTableCell xrTableCell102;
        private XRTableCell xrTableCell103;
        private XRTableRow xrTableRow14;
        private XRTableCell xrTableCell81;
        private XRTableCell xrTableCell104;
        private XRTableCell xrTableCell105;
        private XRTableCell xrTableCell106;
        private XRTableCell xrTableCell107;
        private XRTableCell xrTableCell108;
        private XRTableCell xrTableCell109;
        private XRTableCell xrTableCell110;
        private XRTableCell xrTableCell111;
        private XRTableCell xrTableCell112;
        private XRTableCell xrTableCell113;
        private XRTableCell xrTableCell114;
        private XRTableCell xrTableCell115;
        private XRTableCell xrTableCell116;
        private XRTableCell xrTableCell117;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell53;
        private XRTableCell xrRlResourceTypeTableCell123;
        private XRTableCell xrRlResourceNameTableCell124;
        private XRTableCell xrRlUnitTableCell125;
        private XRTableCell xrRlQuantityTableCell126;
        private XRTableCell xrTableCell127;
        private XRTableCell xrTableCell128;
        private XRTableCell xrRlRateTableCell129;
        private XRTableCell xrTableCell130;
        private XRTableCell xrTableCell131;
        private XRTableCell xrTableCell132;
        private XRTableCell xrTableCell133;
        private XRTableCell xrTableCell134;
        private XRTableCell xrRlTotalTableCell135;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell118;
        private XRTableCell xrTableCell119;
        private XRTableCell xrTableCell120;
        private XRTableCell xrTableCell121;
        private XRTableCell xrTableCell122;

        /// <summary>
        /// reportModel must not be null: the base constructor call reads
        /// reportModel.ReportInformation before the body runs, so a null argument throws there.
        /// </summary>
        public QuotationComparisonIndependentCostEstimateReport(QuotationComparisonIndependentCostEstimateReportModel reportModel) : base(reportModel.ReportInformation)
        {
            // Must run before the subscriptions below, because they dereference the band and cell
            // fields that this call sets up.
            InitializeComponent();

            // These five handlers may cancel whole bands for the current quoter or estimate line;
            // the cell handlers that follow only change how values print.
            IndependentCostEstimateItemDetail.BeforePrint += IndependentCostEstimateItemDetail_BeforePrint;
            IndependentCostEstimateSummary.BeforePrint += ReportFooter_BeforePrint;
            ResourceListDetailReport.BeforePrint += ResourceListDetailReport_BeforePrint;
            UnitSummariesDetailReport.BeforePrint += UnitSummariesDetailReport_BeforePrint;
            GroupResourceDetailReport.BeforePrint += GroupResourceDetailReportBeforePrint;
            // Rate, quantity and total formatting is attached per cell, so a numeric cell added to
            // the layout gets no formatting from this class until it is subscribed here.
            iceProductionTableCell.BeforePrint += FormatCellRate;
            iceNumberTableCell.BeforePrint += FormatCellRate;
            iceLabourTableCell.BeforePrint += FormatCellTotal;            
            iceMaterialTableCell.BeforePrint += FormatCellTotal;
            icePlantTableCell.BeforePrint += FormatCellTotal;
            iceSubcontractTableCell.BeforePrint += FormatCellTotal;
            iceOtherTableCell.BeforePrint += FormatCellTotal;
            iceTotalTableCell.BeforePrint += FormatCellTotal;
            iceResourceRateTableCell.BeforePrint += FormatCellRate;
            iceResourceQuantityTableCell.BeforePrint += FormatCellQuantity;
            summaryLabourSumTableCell.BeforePrint += FormatCellTotal;
            summaryMaterialSumTableCell.BeforePrint += FormatCellTotal;
            summaryTotalSumTableCell.BeforePrint += FormatCellTotal;
            summaryPlantSumTableCell.BeforePrint += FormatCellTotal;
            summaryOtherSumTableCell.BeforePrint += FormatCellTotal;
            summarySubcontractSumTableCell.BeforePrint += FormatCellTotal;

            xrRlQuantityTableCell126.BeforePrint += FormatCellQuantity;
            xrRlRateTableCell129.BeforePrint += FormatCellRate;
            xrRlTotalTableCell135.BeforePrint += FormatCellTotal;

            // In the unit-summary row only the quantity cell is given a formatter here;
            // xrUsUnitTableCell77 and xrUsRateTableCell82 get none from this constructor.
            xrUsQuantityTableCell80.BeforePrint += FormatCellQuantity;

            // Wrapping the model in a one-element array makes the root report print its detail
            // once; the nested detail bands then iterate collections reached from this single
            // model.
            DataSource = new[] {reportModel};

            _reportModel = reportModel;
        }

        /// <summary>
        /// Prints the group-resource band only when the visibility mode is All and the current
        /// estimate line has a group resource whose CostEstimateLines is not null. Otherwise it
        /// cancels the band, so for example a line with no GroupResource shows no nested lines.
        /// </summary>
        private void GroupResourceDetailReportBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The as-cast yields null when the row is not a CostEstimateLineReportModel, and the
            // null-conditional chain below then cancels the band instead of throwing.
            var estimateLine = IndependentCostEstimateItemsDetail.GetCurrentRow() as CostEstimateLineReportModel;
            if (estimateLine?.GroupResource?.CostEstimateLines == null ||
                _reportModel.CostEstimateLineVisibility != CostEstimateLineVisibility.All)
            {
                e.Cancel = true;
                return;
            }
            
            // A new subreport is built on every print of this band, so each estimate line is bound
            // to its own group's CostEstimateLines rather than to lines left over from the
            // previous row.
            var subReport = new CostEstimateLineSubreport(ReportInformation, Array.Empty<string>(), Array.Empty<string>(), false, Array.Empty<ItemSelectionModel>())
            {
                DataSource = estimateLine.GroupResource.CostEstimateLines
            };
            
            subGroupResourceCostEstimateLine.ReportSource = subReport;

        }

        /// <summary>
        /// Calls the base implementation first, then resizes the finished report to A4.
        /// </summary>
        protected override void OnAfterPrint(EventArgs e)
        {          
            base.OnAfterPrint(e);

            ResizeToA4();
        }

        /// <summary>
        /// Hides the unit-summary band unless UnitsToSummarise has at least one entry and the
        /// current quoter's ResourceList has at least one item; an empty or null value on either
        /// side cancels it.
        /// </summary>
        private void UnitSummariesDetailReport_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var currentDataItem = QuotersDetailReport.GetCurrentRow() as QuotationComparisonIndependentCostEstimateQuoterModel;

            var noUnitsSelected = _reportModel.UnitsToSummarise == null || !_reportModel.UnitsToSummarise.Any();
            // A null quoter row counts as having no resource list, so the band is cancelled rather
            // than failing.
            var noResourceListAvailable = currentDataItem?.ResourceList == null || !currentDataItem.ResourceList.Any();
            e.Cancel = noUnitsSelected || noResourceListAvailable;
        }

        /// <summary>
        /// Hides the estimate-item detail unless the visibility mode is All and the quoter has
        /// estimate items or a resource list. Example: with mode All, no estimate items and three
        /// resource-list entries, the result is Cancel = false || (true &amp;&amp; false) = false,
        /// so the band still prints.
        /// </summary>
        private void IndependentCostEstimateItemDetail_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var currentDataItem = QuotersDetailReport.GetCurrentRow() as QuotationComparisonIndependentCostEstimateQuoterModel;

            var hasIndependentCostEstimateItems = currentDataItem?.IndependentCostEstimateItems?.Any() ?? false;
            var hasResourceList = currentDataItem?.ResourceList?.Any() ?? false;
            var notAllCostEstimatesVisible = _reportModel.CostEstimateLineVisibility != CostEstimateLineVisibility.All;
            
            // Any visibility mode other than All cancels the band even when the quoter has items.
            e.Cancel = notAllCostEstimatesVisible || (!hasIndependentCostEstimateItems && !hasResourceList);
        }

        /// <summary>
        /// Decides whether the estimate summary footer prints for the current quoter; it prints
        /// only when the quoter has at least one estimate item and the mode is not NoCostEstimates.
        /// </summary>
        private void ReportFooter_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var currentDataItem = QuotersDetailReport.GetCurrentRow() as QuotationComparisonIndependentCostEstimateQuoterModel;

            var hasIndependentCostEstimateItems = currentDataItem?.IndependentCostEstimateItems?.Any() ?? false;
            // This test differs from the item-detail handler, which requires mode All. Under any
            // mode other than All and NoCostEstimates the item rows are cancelled, yet this footer
            // still prints for a quoter with items.
            var independentCostEstimateItemsVisible = _reportModel.CostEstimateLineVisibility != CostEstimateLineVisibility.NoCostEstimates;

            // A resource list alone does not keep the footer: a quoter with zero estimate items
            // gets no summary row even if the item band printed because of its resources.
            e.Cancel = !hasIndependentCostEstimateItems || !independentCostEstimateItemsVisible;
        }

        /// <summary>
        /// Shows the resource list only when the model's ShowResourceList flag is set and the
        /// current quoter has a non-null, non-empty ResourceList; a null quoter row cancels the
        /// band.
        /// </summary>
        private void ResourceListDetailReport_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var currentDataItem = QuotersDetailReport.GetCurrentRow() as QuotationComparisonIndependentCostEstimateQuoterModel;

            e.Cancel = !_reportModel.ShowResourceList || currentDataItem?.ResourceList == null || !currentDataItem.ResourceList.Any();
        }

        /// <summary>
        /// Styles a table row through GroupResourceReportEstimateLineFormatter.ApplyStyle just
        /// before it prints. The constructor does not subscribe it, so it has an effect only if the
        /// band layout attaches it to a row's BeforePrint.
        /// </summary>
        private void IndependentCostEstimateTableRowBeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The pattern match both checks the sender type and binds tableRow; when the handler
            // is raised by anything other than an XRTableRow it returns and leaves the styling
            // unchanged.
            if (!(sender is XRTableRow tableRow))
            {
                return;
            }
            GroupResourceReportEstimateLineFormatter.ApplyStyle(tableRow);
        }

        /// <summary>
        /// Releases the components container only on an explicit dispose (disposing true); the base
        /// Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
