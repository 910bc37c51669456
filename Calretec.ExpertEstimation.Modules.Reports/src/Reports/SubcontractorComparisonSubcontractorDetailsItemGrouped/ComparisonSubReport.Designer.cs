using System.ComponentModel;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubcontractorComparisonSubcontractorDetailsItemGrouped;

public class ComparisonSubReport : SubReportBase
{
	private readonly SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel _reportModel;

	private IContainer components = null;

	private ObjectDataSource objectDataSource1;

	private DetailReportBand DetailReport;

	private DetailBand Detail1;

	private DetailReportBand DetailReport1;

	private DetailBand Detail2;

	private XRTable xrTable1;

	private XRTableRow xrTableRow1;

	private XRTableCell cellSubcontractComparisonName;

	private XRTableRow xrTableRow2;

	private XRTableCell cellSubcontractComparisonDescription;

	private XRSubreport itemSubReport;

	private XRPageBreak xrPageBreak1;

	public ComparisonSubReport(SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel reportModel)
		: base((IExpertEstimationReportModel)reportModel)
	{
		_reportModel = reportModel;
		InitializeComponent();
	}

	private void Detail1_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
	{
		SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel[] array = base.DataSource as SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel[];
		if (array == null || array.None())
		{
			return;
		}
		cellSubcontractComparisonName.Text = array[0].Name;
		cellSubcontractComparisonDescription.Text = array[0].Description;
	}

	private void Detail2_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if (DetailReport.GetCurrentRow() is not SubcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel subcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel)
		{
			return;
		}

		itemSubReport.ReportSource = new ItemSubReport(subcontractorComparisonSubcontractorDetailsItemGroupedReportItemModel, _reportModel);

	}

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
		components = new System.ComponentModel.Container();
		objectDataSource1 = new ObjectDataSource(components);
		DetailReport = new DetailReportBand();
		Detail1 = new DetailBand();
		xrTable1 = new XRTable();
		xrTableRow1 = new XRTableRow();
		cellSubcontractComparisonName = new XRTableCell();
		xrTableRow2 = new XRTableRow();
		cellSubcontractComparisonDescription = new XRTableCell();
		DetailReport1 = new DetailReportBand();
		Detail2 = new DetailBand();
		itemSubReport = new XRSubreport();
		xrPageBreak1 = new XRPageBreak();
		((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
		((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		Detail.HeightF = 80f;
		objectDataSource1.DataSource = typeof(SubcontractorComparisonSubcontractorDetailsItemGroupedReportComparisonModel);
		objectDataSource1.Name = "objectDataSource1";
		DetailReport.Bands.AddRange(new Band[2] { Detail1, DetailReport1 });
		DetailReport.DataMember = "Items";
		DetailReport.DataSource = objectDataSource1;
		DetailReport.Dpi = 254f;
		DetailReport.Level = 0;
		DetailReport.Name = "DetailReport";
		Detail1.Controls.AddRange(new XRControl[1] { xrTable1 });
		Detail1.Dpi = 254f;
		Detail1.HeightF = 80f;
		Detail1.HierarchyPrintOptions.Indent = 50.8f;
		Detail1.Name = "Detail1";
		Detail1.BeforePrint += Detail1_BeforePrint;
		xrTable1.Dpi = 254f;
		xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
		xrTable1.Name = "xrTable1";
		xrTable1.Rows.AddRange(new XRTableRow[2] { xrTableRow1, xrTableRow2 });
		xrTable1.SizeF = new System.Drawing.SizeF(2770f, 80f);
		xrTableRow1.Cells.AddRange(new XRTableCell[1] { cellSubcontractComparisonName });
		xrTableRow1.Dpi = 254f;
		xrTableRow1.Name = "xrTableRow1";
		xrTableRow1.Weight = 1.0;
		cellSubcontractComparisonName.Dpi = 254f;
		cellSubcontractComparisonName.Font = new DevExpress.Drawing.DXFont("Arial", 8.75f, DevExpress.Drawing.DXFontStyle.Bold);
		cellSubcontractComparisonName.Name = "cellSubcontractComparisonName";
		cellSubcontractComparisonName.StylePriority.UseFont = false;
		cellSubcontractComparisonName.Text = "SubcontractComparisonName";
		cellSubcontractComparisonName.Weight = 2.9999998677938913;
		xrTableRow2.Cells.AddRange(new XRTableCell[1] { cellSubcontractComparisonDescription });
		xrTableRow2.Dpi = 254f;
		xrTableRow2.Name = "xrTableRow2";
		xrTableRow2.Weight = 1.0;
		cellSubcontractComparisonDescription.Dpi = 254f;
		cellSubcontractComparisonDescription.Font = new DevExpress.Drawing.DXFont("Arial", 8.75f);
		cellSubcontractComparisonDescription.Multiline = true;
		cellSubcontractComparisonDescription.Name = "cellSubcontractComparisonDescription";
		cellSubcontractComparisonDescription.StylePriority.UseFont = false;
		cellSubcontractComparisonDescription.Text = "SubcontractComparisonDescription";
		cellSubcontractComparisonDescription.Weight = 2.9999998677938913;
		DetailReport1.Bands.AddRange(new Band[1] { Detail2 });
		DetailReport1.Dpi = 254f;
		DetailReport1.Level = 0;
		DetailReport1.Name = "DetailReport1";
		Detail2.Controls.AddRange(new XRControl[2] { xrPageBreak1, itemSubReport });
		Detail2.Dpi = 254f;
		Detail2.HeightF = 65.00004f;
		Detail2.HierarchyPrintOptions.Indent = 50.8f;
		Detail2.Name = "Detail2";
		Detail2.BeforePrint += Detail2_BeforePrint;
		itemSubReport.Dpi = 254f;
		itemSubReport.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
		itemSubReport.Name = "itemSubReport";
		itemSubReport.SizeF = new System.Drawing.SizeF(2770f, 40f);
		xrPageBreak1.Dpi = 254f;
		xrPageBreak1.LocationFloat = new DevExpress.Utils.PointFloat(0f, 59.92004f);
		xrPageBreak1.Name = "xrPageBreak1";
		base.Bands.AddRange(new Band[3] { Detail, PageHeader, DetailReport });
		base.ComponentStorage.AddRange(new System.ComponentModel.IComponent[1] { objectDataSource1 });
		base.DataSource = objectDataSource1;
		base.PageWidth = 3150;
		base.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
		base.StyleSheet.AddRange(new XRControlStyle[7] { GroupHeader, HeaderRow, ColumnHeaders, RowData, RowData_OddRow, RowData_Totals, CellData_Number });
		base.Version = "22.1";
		Controls.SetChildIndex(DetailReport, 0);
		Controls.SetChildIndex(PageHeader, 0);
		Controls.SetChildIndex(Detail, 0);
		((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
		((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
		((System.ComponentModel.ISupportInitialize)this).EndInit();
	}
}
