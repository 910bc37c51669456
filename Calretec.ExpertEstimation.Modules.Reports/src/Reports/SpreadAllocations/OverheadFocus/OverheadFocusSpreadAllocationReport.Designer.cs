namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadAllocations.OverheadFocus;

partial class OverheadFocusSpreadAllocationReport
{
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraReports.UI.DetailReportBand OverheadFocusItems;
    private DevExpress.XtraReports.UI.DetailBand Detail1;
    private DevExpress.DataAccess.ObjectBinding.ObjectDataSource dataModel;
    private DevExpress.XtraReports.UI.XRTable xrTable1;
    private DevExpress.XtraReports.UI.XRTableRow TableHeader;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
    private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
    private DevExpress.XtraReports.UI.XRTable xrTableOverheadItem;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRowOverheadItem;
    private DevExpress.XtraReports.UI.XRTableCell ocLineNumber;
    private DevExpress.XtraReports.UI.XRTableCell ocItemNumber;
    private DevExpress.XtraReports.UI.XRTableCell ocDescription;
    private DevExpress.XtraReports.UI.XRTableCell ocUnit;
    private DevExpress.XtraReports.UI.XRTableCell ocQuantity;
    private DevExpress.XtraReports.UI.XRTableCell ocEstimatedRate;
    private DevExpress.XtraReports.UI.XRTableCell ocEstimatedTotal;
    private DevExpress.XtraReports.UI.XRTableCell ocWeightingMode;
    private DevExpress.XtraReports.UI.XRTableCell ocAllocatedPercentage;
    private DevExpress.XtraReports.UI.XRTableCell ocAllocatedValue;
    private DevExpress.XtraReports.UI.DetailReportBand DirectCostAllocationsBand;
    private DevExpress.XtraReports.UI.DetailBand DirectCostAllocationDetails;
    private DevExpress.XtraReports.UI.XRTable xrTableDirectItems;
    private DevExpress.XtraReports.UI.XRTableRow xrTableRowDirectItem;
    private DevExpress.XtraReports.UI.XRTableCell dcLineNumber;
    private DevExpress.XtraReports.UI.XRTableCell dcItemNumber;
    private DevExpress.XtraReports.UI.XRTableCell dcDescription;
    private DevExpress.XtraReports.UI.XRTableCell dcUnit;
    private DevExpress.XtraReports.UI.XRTableCell dcQuantity;
    private DevExpress.XtraReports.UI.XRTableCell dcEstimatedRate;
    private DevExpress.XtraReports.UI.XRTableCell dcEstimatedTotal;
    private DevExpress.XtraReports.UI.XRTableCell dcWeighting;
    private DevExpress.XtraReports.UI.XRTableCell dcPercentAllocated;
    private DevExpress.XtraReports.UI.XRTableCell dcAllocatedTotal;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.OverheadFocusItems = new DevExpress.XtraReports.UI.DetailReportBand();
        this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
        this.xrTableOverheadItem = new DevExpress.XtraReports.UI.XRTable();
        this.xrTableRowOverheadItem = new DevExpress.XtraReports.UI.XRTableRow();
        this.ocLineNumber = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocItemNumber = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocDescription = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocUnit = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocQuantity = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocEstimatedRate = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocEstimatedTotal = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocWeightingMode = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocAllocatedPercentage = new DevExpress.XtraReports.UI.XRTableCell();
        this.ocAllocatedValue = new DevExpress.XtraReports.UI.XRTableCell();
        this.DirectCostAllocationsBand = new DevExpress.XtraReports.UI.DetailReportBand();
        this.DirectCostAllocationDetails = new DevExpress.XtraReports.UI.DetailBand();
        this.xrTableDirectItems = new DevExpress.XtraReports.UI.XRTable();
        this.xrTableRowDirectItem = new DevExpress.XtraReports.UI.XRTableRow();
        this.dcLineNumber = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcItemNumber = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcDescription = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcUnit = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcQuantity = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcEstimatedRate = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcEstimatedTotal = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcWeighting = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcPercentAllocated = new DevExpress.XtraReports.UI.XRTableCell();
        this.dcAllocatedTotal = new DevExpress.XtraReports.UI.XRTableCell();
        this.dataModel = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
        this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
        this.TableHeader = new DevExpress.XtraReports.UI.XRTableRow();
        this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
        this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();

        ((System.ComponentModel.ISupportInitialize)(this.xrTableOverheadItem)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTableDirectItems)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataModel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        
        this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
        this.PageHeader.HeightF = 81.35F;
        this.PageHeader.Controls.SetChildIndex(this.xrTable1, 0);
        
        this.GroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.HeaderRow.Borders = DevExpress.XtraPrinting.BorderSide.None;
        
        this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableOverheadItem});
        this.Detail1.Dpi = 254F;
        this.Detail1.HeightF = 80F;
        this.Detail1.Name = "Detail1";
        
        this.DirectCostAllocationDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableDirectItems});
        this.DirectCostAllocationDetails.Dpi = 254F;
        this.DirectCostAllocationDetails.HeightF = 40F;
        this.DirectCostAllocationDetails.Name = "DirectCostAllocationDetails";
        
        this.OverheadFocusItems.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DirectCostAllocationsBand});
        this.OverheadFocusItems.DataMember = "AllocatedItemFocusItems";
        this.OverheadFocusItems.DataSource = this.dataModel;
        this.OverheadFocusItems.Dpi = 254F;
        this.OverheadFocusItems.Level = 0;
        this.OverheadFocusItems.Name = "OverheadFocusItems";

        // Overhead Item Table
        this.xrTableOverheadItem.Dpi = 254F;
        this.xrTableOverheadItem.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
        this.xrTableOverheadItem.Name = "xrTableOverheadItem";
        this.xrTableOverheadItem.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowOverheadItem});
        this.xrTableOverheadItem.SizeF = new System.Drawing.SizeF(2770F, 40F);

        this.xrTableRowOverheadItem.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.ocLineNumber,
            this.ocItemNumber,
            this.ocDescription,
            this.ocUnit,
            this.ocQuantity,
            this.ocEstimatedRate,
            this.ocEstimatedTotal,
            this.ocWeightingMode,
            this.ocAllocatedPercentage,
            this.ocAllocatedValue});
        this.xrTableRowOverheadItem.Dpi = 254F;
        this.xrTableRowOverheadItem.Name = "xrTableRowOverheadItem";
        this.xrTableRowOverheadItem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.xrTableRowOverheadItem.StyleName = "GroupHeader";
        this.xrTableRowOverheadItem.Weight = 0.6299212598425197D;

        // Individual Overhead Item Cells
        this.ocLineNumber.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.LineNumber")});
        this.ocLineNumber.Dpi = 254F;
        this.ocLineNumber.Name = "ocLineNumber";
        this.ocLineNumber.Weight = 0.46431064917472714D;

        this.ocItemNumber.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.ItemNumber")});
        this.ocItemNumber.Dpi = 254F;
        this.ocItemNumber.Name = "ocItemNumber";
        this.ocItemNumber.Weight = 0.4817357277518505D;

        this.ocDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Description")});
        this.ocDescription.Dpi = 254F;
        this.ocDescription.Multiline = true;
        this.ocDescription.Name = "ocDescription";
        this.ocDescription.Weight = 3.033688255043211D;

        this.ocUnit.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Unit")});
        this.ocUnit.Dpi = 254F;
        this.ocUnit.Name = "ocUnit";
        this.ocUnit.Weight = 0.4973844866619842D;

        this.ocQuantity.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Quantity")});
        this.ocQuantity.Dpi = 254F;
        this.ocQuantity.Name = "ocQuantity";
        this.ocQuantity.StylePriority.UseTextAlignment = false;
        this.ocQuantity.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.ocQuantity.Weight = 0.6681910886355313D;
        this.ocQuantity.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellQuantity);

        this.ocEstimatedRate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.EstimatedRate")});
        this.ocEstimatedRate.Dpi = 254F;
        this.ocEstimatedRate.Name = "ocEstimatedRate";
        this.ocEstimatedRate.StylePriority.UseTextAlignment = false;
        this.ocEstimatedRate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.ocEstimatedRate.Weight = 0.9331464076990785D;
        this.ocEstimatedRate.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellRate);

        this.ocEstimatedTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.EstimatedTotal")});
        this.ocEstimatedTotal.Dpi = 254F;
        this.ocEstimatedTotal.Name = "ocEstimatedTotal";
        this.ocEstimatedTotal.StylePriority.UseTextAlignment = false;
        this.ocEstimatedTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.ocEstimatedTotal.Weight = 0.981828317943022D;
        this.ocEstimatedTotal.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);

        this.ocWeightingMode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.WeightingMode")});
        this.ocWeightingMode.Dpi = 254F;
        this.ocWeightingMode.Name = "ocWeightingMode";
        this.ocWeightingMode.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
        this.ocWeightingMode.StylePriority.UsePadding = false;
        this.ocWeightingMode.StylePriority.UseTextAlignment = false;
        this.ocWeightingMode.Weight = 1.0298331236862863D;

        this.ocAllocatedPercentage.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.TotalAllocatedPercentage")});
        this.ocAllocatedPercentage.Dpi = 254F;
        this.ocAllocatedPercentage.Name = "ocAllocatedPercentage";
        this.ocAllocatedPercentage.StylePriority.UseTextAlignment = false;
        this.ocAllocatedPercentage.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.ocAllocatedPercentage.Weight = 0.9197631840208351D;
        this.ocAllocatedPercentage.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellPercentage);

        this.ocAllocatedValue.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.TotalAllocatedValue")});
        this.ocAllocatedValue.Dpi = 254F;
        this.ocAllocatedValue.Name = "ocAllocatedValue";
        this.ocAllocatedValue.StylePriority.UseTextAlignment = false;
        this.ocAllocatedValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.ocAllocatedValue.Weight = 0.9578622462741566D;
        this.ocAllocatedValue.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
        
        this.DirectCostAllocationsBand.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DirectCostAllocationDetails});
        this.DirectCostAllocationsBand.DataMember = "AllocatedItemFocusItems.Allocations";
        this.DirectCostAllocationsBand.DataSource = this.dataModel;
        this.DirectCostAllocationsBand.Dpi = 254F;
        this.DirectCostAllocationsBand.Level = 0;
        this.DirectCostAllocationsBand.Name = "DirectCostAllocationsBand";
        
        // Direct Cost Items Table
        this.xrTableDirectItems.Dpi = 254F;
        this.xrTableDirectItems.EvenStyleName = "RowData";
        this.xrTableDirectItems.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this.xrTableDirectItems.Name = "xrTableDirectItems";
        this.xrTableDirectItems.OddStyleName = "RowData_OddRow";
        this.xrTableDirectItems.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowDirectItem});
        this.xrTableDirectItems.SizeF = new System.Drawing.SizeF(2770F, 40F);

        this.xrTableRowDirectItem.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.dcLineNumber,
            this.dcItemNumber,
            this.dcDescription,
            this.dcUnit,
            this.dcQuantity,
            this.dcEstimatedRate,
            this.dcEstimatedTotal,
            this.dcWeighting,
            this.dcPercentAllocated,
            this.dcAllocatedTotal});
        this.xrTableRowDirectItem.Dpi = 254F;
        this.xrTableRowDirectItem.EvenStyleName = "RowData";
        this.xrTableRowDirectItem.Name = "xrTableRowDirectItem";
        this.xrTableRowDirectItem.OddStyleName = "RowData_OddRow";
        this.xrTableRowDirectItem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.xrTableRowDirectItem.Weight = 0.6299212598425197D;
        this.xrTableRowDirectItem.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.StyleRowBeforePrint);

        // Individual Direct Cost Item Cells
        this.dcLineNumber.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.LineNumber")});
        this.dcLineNumber.Dpi = 254F;
        this.dcLineNumber.Name = "dcLineNumber";
        this.dcLineNumber.Weight = 0.46431064917472714D;

        this.dcItemNumber.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.ItemNumber")});
        this.dcItemNumber.Dpi = 254F;
        this.dcItemNumber.Name = "dcItemNumber";
        this.dcItemNumber.Weight = 0.4817357277518505D;

        this.dcDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.Description")});
        this.dcDescription.Dpi = 254F;
        this.dcDescription.Name = "dcDescription";
        this.dcDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 5, 0, 0, 254F);
        this.dcDescription.StylePriority.UsePadding = false;
        this.dcDescription.Weight = 3.033688255043211D;

        this.dcUnit.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.Unit")});
        this.dcUnit.Dpi = 254F;
        this.dcUnit.Name = "dcUnit";
        this.dcUnit.Weight = 0.4973844866619842D;

        this.dcQuantity.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.Quantity")});
        this.dcQuantity.Dpi = 254F;
        this.dcQuantity.Name = "dcQuantity";
        this.dcQuantity.StyleName = "CellData_Number";
        this.dcQuantity.Weight = 0.6681910886355313D;
        this.dcQuantity.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellQuantity);

        this.dcEstimatedRate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.EstimatedRate")});
        this.dcEstimatedRate.Dpi = 254F;
        this.dcEstimatedRate.Name = "dcEstimatedRate";
        this.dcEstimatedRate.StyleName = "CellData_Number";
        this.dcEstimatedRate.Weight = 0.9331464076990785D;
        this.dcEstimatedRate.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellRate);

        this.dcEstimatedTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.EstimatedTotal")});
        this.dcEstimatedTotal.Dpi = 254F;
        this.dcEstimatedTotal.Name = "dcEstimatedTotal";
        this.dcEstimatedTotal.StyleName = "CellData_Number";
        this.dcEstimatedTotal.Weight = 0.981828317943022D;
        this.dcEstimatedTotal.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);

        this.dcWeighting.Dpi = 254F;
        this.dcWeighting.Name = "dcWeighting";
        this.dcWeighting.Weight = 1.0298331236862863D;

        this.dcPercentAllocated.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.AllocatedPercentage")});
        this.dcPercentAllocated.Dpi = 254F;
        this.dcPercentAllocated.Name = "dcPercentAllocated";
        this.dcPercentAllocated.StyleName = "CellData_Number";
        this.dcPercentAllocated.Weight = 0.9197631840208351D;
        this.dcPercentAllocated.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellPercentage);

        this.dcAllocatedTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "AllocatedItemFocusItems.Allocations.AllocatedValueFormatted")});
        this.dcAllocatedTotal.Dpi = 254F;
        this.dcAllocatedTotal.Name = "dcAllocatedTotal";
        this.dcAllocatedTotal.StyleName = "CellData_Number";
        this.dcAllocatedTotal.Weight = 0.9578622462741566D;
        this.dcAllocatedTotal.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.FormatCellTotal);
        
        this.dataModel.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations.SpreadAllocationsReportModel);
        this.dataModel.Name = "dataModel";

        // Header Table
        this.xrTable1.Dpi = 254F;
        this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.35F);
        this.xrTable1.Name = "xrTable1";
        this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.TableHeader});
        this.xrTable1.SizeF = new System.Drawing.SizeF(2770F, 40F);

        this.TableHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(255)))));
        this.TableHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell10,
            this.xrTableCell8,
            this.xrTableCell9});
        this.TableHeader.Dpi = 254F;
        this.TableHeader.Name = "TableHeader";
        this.TableHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
        this.TableHeader.StyleName = "HeaderRow";
        this.TableHeader.Weight = 0.6299212598425197D;

        this.xrTableCell1.Dpi = 254F;
        this.xrTableCell1.Name = "xrTableCell1";
        this.xrTableCell1.Text = "Line #";
        this.xrTableCell1.Weight = 0.46431064917472714D;

        this.xrTableCell2.Dpi = 254F;
        this.xrTableCell2.Name = "xrTableCell2";
        this.xrTableCell2.Text = "Item #";
        this.xrTableCell2.Weight = 0.4817357277518505D;

        this.xrTableCell3.Dpi = 254F;
        this.xrTableCell3.Name = "xrTableCell3";
        this.xrTableCell3.Text = "Description";
        this.xrTableCell3.Weight = 3.033688255043211D;

        this.xrTableCell4.Dpi = 254F;
        this.xrTableCell4.Name = "xrTableCell4";
        this.xrTableCell4.Text = "Unit";
        this.xrTableCell4.Weight = 0.4973844866619842D;

        this.xrTableCell5.Dpi = 254F;
        this.xrTableCell5.Multiline = true;
        this.xrTableCell5.Name = "xrTableCell5";
        this.xrTableCell5.StylePriority.UseTextAlignment = false;
        this.xrTableCell5.Text = "Quantity";
        this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell5.Weight = 0.6681910886355313D;

        this.xrTableCell6.Dpi = 254F;
        this.xrTableCell6.Name = "xrTableCell6";
        this.xrTableCell6.StylePriority.UseTextAlignment = false;
        this.xrTableCell6.Text = "Estimated Rate";
        this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell6.Weight = 0.9331464076990785D;

        this.xrTableCell7.Dpi = 254F;
        this.xrTableCell7.Name = "xrTableCell7";
        this.xrTableCell7.StylePriority.UseTextAlignment = false;
        this.xrTableCell7.Text = "Estimated Total";
        this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell7.Weight = 0.981828317943022D;

        this.xrTableCell10.Dpi = 254F;
        this.xrTableCell10.Name = "xrTableCell10";
        this.xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
        this.xrTableCell10.StylePriority.UsePadding = false;
        this.xrTableCell10.Text = "Weighting Mode";
        this.xrTableCell10.Weight = 1.0298331236862863D;

        this.xrTableCell8.Dpi = 254F;
        this.xrTableCell8.Name = "xrTableCell8";
        this.xrTableCell8.StylePriority.UseTextAlignment = false;
        this.xrTableCell8.Text = "Allocated %";
        this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell8.Weight = 0.9197631840208351D;

        this.xrTableCell9.Dpi = 254F;
        this.xrTableCell9.Name = "xrTableCell9";
        this.xrTableCell9.StylePriority.UseTextAlignment = false;
        this.xrTableCell9.Text = "Allocated Value";
        this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
        this.xrTableCell9.Weight = 0.9578622462741566D;
        
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.PageFooter,
            this.OverheadFocusItems});
        this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.dataModel});
        this.DataSource = this.dataModel;
        this.SnappingMode = DevExpress.XtraReports.UI.SnappingMode.None;
        this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
        this.Version = "18.2";

        this.Controls.SetChildIndex(this.OverheadFocusItems, 0);
        this.Controls.SetChildIndex(this.PageFooter, 0);
        this.Controls.SetChildIndex(this.PageHeader, 0);
        this.Controls.SetChildIndex(this.Detail, 0);

        ((System.ComponentModel.ISupportInitialize)(this.xrTableOverheadItem)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTableDirectItems)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataModel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
}
