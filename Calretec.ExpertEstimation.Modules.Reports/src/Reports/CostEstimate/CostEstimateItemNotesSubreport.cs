/*
 * Prints a heading row in the page header, then a title row and a rich-text block for each row of
 * the "ItemNotes" data member. The heading table and the note-title table have the same cell
 * weights. Adding a unit or user-defined column widens the page and inserts a cell into both
 * tables, so their columns stay aligned. As each note prints, its title goes into the middle title
 * cell and its RTF goes into the rich-text control. In Default mode the RTF is used unchanged.
 * Other modes first run it through a RichEditDocumentServer that removes or shrinks images and
 * strips margins and indents.
 */
#nullable disable
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostEstimate
{
    public class CostEstimateItemNotesSubreport : SubReportBase, ICreateUnitColumns, ICreateUserDefinedColumns
    {
        /// <summary>
        /// Read once in the constructor. Default passes RTF through unchanged; No deletes every
        /// shape; Resized scales wide shapes down and spaces their paragraphs.
        /// </summary>
        private readonly ItemNotesImageMode _imageMode;

        private IContainer components;

        private DetailReportBand ItemNotesDetailReport;
        private System.Windows.Forms.BindingSource bindingSource1;

        private DetailBand DetailItemNotes;
        private XRTable xrTableHeader;
        private XRTableRow xrTableRowHeader;
        private XRTableCell xrTableCellHeaderLine;
        private XRTableCell xrTableCellHeaderItemNo;
        private XRTableCell xrTableCellHeaderTitle;
        private XRTableCell xrTableCellHeaderSpacer1;
        private XRTableCell xrTableCellHeaderSpacer2;
        private XRTableCell xrTableCellHeaderSpacer3;
        private XRTableCell xrTableCellHeaderSpacer4;
        private XRTableCell xrTableCellHeaderSpacer5;
        private XRTableCell xrTableCellHeaderSpacer6;
        private XRTableCell xrTableCellHeaderSpacer7;
        private XRTableCell xrTableCellHeaderSpacer8;
        private XRTableCell xrTableCellHeaderSpacer9;
        private XRTableCell xrTableCellHeaderSpacer10;
        private XRTableCell xrTableCellHeaderSpacer11;
        private XRTableCell xrTableCellHeaderSpacer12;
        private XRTableCell xrTableCellHeaderSpacer13;
        private XRTable xrTableNoteTitle;
        private XRTableRow xrTableRowNoteTitle;
        private XRTableCell xrTableCellNoteTitleLine;
        private XRTableCell xrTableCellNoteTitleItemNo;
        private XRTableCell xrTableCellNoteTitleText;
        private XRTableCell xrTableCellNoteTitleSpacer1;
        private XRTableCell xrTableCellNoteTitleSpacer2;
        private XRTableCell xrTableCellNoteTitleSpacer3;
        private XRTableCell xrTableCellNoteTitleSpacer4;
        private XRTableCell xrTableCellNoteTitleSpacer5;
        private XRTableCell xrTableCellNoteTitleSpacer6;
        private XRTableCell xrTableCellNoteTitleSpacer7;
        private XRTableCell xrTableCellNoteTitleSpacer8;
        private XRTableCell xrTableCellNoteTitleSpacer9;
        private XRTableCell xrTableCellNoteTitleSpacer10;
        private XRTableCell xrTableCellNoteTitleSpacer11;
        private XRTableCell xrTableCellNoteTitleSpacer12;
        private XRTableCell xrTableCellNoteTitleSpacer13;
        private XRRichText xrRichTextContent;

        public CostEstimateItemNotesSubreport(CostEstimatesReportModel reportModel) : base(reportModel)
        {
            InitializeComponent();
            _imageMode = reportModel.ItemNotesImageMode;
        }

        public void AddUnitColumn(string unit)
        {
            // The page grows by the width of the cell GetTableCellFromEnd(0) returns, one step per
            // call. A cell is then inserted into both tables, so heading and note-title columns
            // keep matching.
            var itemCellWidth = xrTableHeader.GetTableCellFromEnd(0).Width;
            PageWidth += itemCellWidth;

            xrTableHeader.InsertTableCell();
            xrTableNoteTitle.InsertTableCell();
        }
        
        public void AddUserDefinedColumn(string userDefinedColumn)
        {
            // Widens the page and both tables exactly as AddUnitColumn does.
            var itemCellWidth = xrTableHeader.GetTableCellFromEnd(0).Width;
            PageWidth += itemCellWidth;

            xrTableHeader.InsertTableCell();
            xrTableNoteTitle.InsertTableCell();
        }

        private void xrTableCellNoteTitleText_BeforePrint(object sender, CancelEventArgs e)
        {
            // If the current row is not an ItemNoteReportModel, the cell is not assigned and keeps
            // whatever text it already holds.
            if (sender is XRTableCell xrTableCell)
            {
                if (ItemNotesDetailReport.GetCurrentRow() is ItemNoteReportModel currentItemNote)
                {
                    xrTableCell.Text = currentItemNote.FormattedTitle;
                }
            }
        }

        private void xrRichTextContent_BeforePrint(object sender, CancelEventArgs e)
        {
            var xrRichText = sender as XRRichText;
            if (xrRichText == null)
                return;

            var currentItemNote = ItemNotesDetailReport.GetCurrentRow() as ItemNoteReportModel;
            
            // A missing note or empty content prints a blank control, so the RTF parser never sees
            // empty input.
            if (currentItemNote == null || string.IsNullOrEmpty(currentItemNote.Content))
            {
                xrRichText.Text = string.Empty;
                return;
            }

            // Handle image resizing if needed
            if (_imageMode == ItemNotesImageMode.Default)
            {
                xrRichText.Rtf = currentItemNote.Content;
                return;
            }

            // Process RTF with image resizing
            string processedRtf = ProcessRtfWithResizedImages(currentItemNote.Content);
            xrRichText.Rtf = processedRtf;
        }

        private string ProcessRtfWithResizedImages(string rtfContent)
        {
            // The server is disposed when this method returns, so only the saved RTF string
            // outlives it.
            using var docServer = new RichEditDocumentServer();
            docServer.RtfText = rtfContent;

            var document = docServer.Document;

            ResizeImagesInDocument(document);

            using var memStream = new MemoryStream();
            docServer.SaveDocument(memStream, DocumentFormat.Rtf);
            // SaveDocument leaves the stream at its end; without rewinding, ReadToEnd would return
            // an empty string.
            memStream.Position = 0;

            using var reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }

        private void ResizeImagesInDocument(Document document)
        {
            var shapes = document.Shapes;
            Section firstSection = document.Sections[0];
            // Measured before the margins are zeroed below, so the limit uses the document's
            // original text width. For example, page 1000 with margins 100 and 100 gives 800. This
            // assumes at least one section exists.
            float availableWidth = firstSection.Page.Width - firstSection.Margins.Left - firstSection.Margins.Right;

            switch (_imageMode)
            {
                case ItemNotesImageMode.No:
                    // Walks backwards so each deletion cannot shift the index of a shape not yet
                    // visited.
                    for (int i = shapes.Count - 1; i >= 0; i--)
                    {
                        document.Delete(shapes[i].Range);
                    }
                    break;
                case ItemNotesImageMode.Resized:
                    for (int i = 0; i < shapes.Count; i++)
                    {
                        var shape = shapes[i];
                        float originalWidth = shape.Size.Width;
                        float originalHeight = shape.Size.Height;

                        // Keeps the aspect ratio. For example, with 800 available, a 1200×600
                        // image becomes 800×400 (ratio 0.667), while a 700-wide image keeps its
                        // size.
                        if (originalWidth > availableWidth)
                        {
                            float ratio = availableWidth / originalWidth;
                            float newWidth = availableWidth;
                            float newHeight = originalHeight * ratio;
                            shape.Size = new SizeF(newWidth, newHeight);
                        }

                        // A one-character range at the shape's anchor finds its paragraph. That
                        // paragraph gets 25 units of spacing before and after, whether or not the
                        // image was scaled.
                        var paragraphRange = document.CreateRange(shape.Range.Start, 1);
                        var paragraphCollection = document.Paragraphs.Get(paragraphRange);
                        if (paragraphCollection != null && paragraphCollection.Count > 0)
                        {
                            var paragraph = paragraphCollection[0];
                            paragraph.SpacingBefore = 25f;
                            paragraph.SpacingAfter = 25f;
                        }
                    }
                    break;
            }

            // Runs in every non-Default mode, including values the switch does not handle. The
            // text then starts at the rich-text control's edge instead of the document's original
            // margin.
            firstSection.Margins.Top = 0f;
            firstSection.Margins.Bottom = 0f;
            firstSection.Margins.Left = 0f;
            firstSection.Margins.Right = 0f;

            // Every paragraph is forced to left alignment with no first-line, left or right
            // indent. This lines the content up under the control's left edge.
            foreach (var paragraph in document.Paragraphs)
            {
                paragraph.Alignment = ParagraphAlignment.Left;
                paragraph.FirstLineIndentType = ParagraphFirstLineIndent.None;
                paragraph.FirstLineIndent = 0f;
                paragraph.LeftIndent = 0f;
                paragraph.RightIndent = 0f;
            }
        }

        /// <summary>
        /// Disposing the container also releases bindingSource1, which was created inside it; the
        /// base class then disposes the report itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// The two tables each hold 16 cells with identical weights and the same 2990 width, at 254
        /// dpi (tenth-millimetre units). The rich text starts at 356.4 and is 2633.6 wide, so it
        /// also ends at 2990. Both BeforePrint handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xrTableHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellHeaderLine = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderItemNo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellHeaderSpacer13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.ItemNotesDetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailItemNotes = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableNoteTitle = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowNoteTitle = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellNoteTitleLine = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleItemNo = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleText = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellNoteTitleSpacer13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrRichTextContent = new DevExpress.XtraReports.UI.XRRichText();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableNoteTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichTextContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableHeader});
            this.PageHeader.HeightF = 63F;
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            // 
            // xrTableHeader
            // 
            this.xrTableHeader.Dpi = 254F;
            this.xrTableHeader.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrTableHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableHeader.Name = "xrTableHeader";
            this.xrTableHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(11, 10, 0, 25, 254F);
            this.xrTableHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowHeader});
            this.xrTableHeader.SizeF = new System.Drawing.SizeF(2990F, 63F);
            this.xrTableHeader.StyleName = "GroupHeader";
            // 
            // xrTableRowHeader
            // 
            this.xrTableRowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellHeaderLine,
            this.xrTableCellHeaderItemNo,
            this.xrTableCellHeaderTitle,
            this.xrTableCellHeaderSpacer1,
            this.xrTableCellHeaderSpacer2,
            this.xrTableCellHeaderSpacer3,
            this.xrTableCellHeaderSpacer4,
            this.xrTableCellHeaderSpacer5,
            this.xrTableCellHeaderSpacer6,
            this.xrTableCellHeaderSpacer7,
            this.xrTableCellHeaderSpacer8,
            this.xrTableCellHeaderSpacer9,
            this.xrTableCellHeaderSpacer10,
            this.xrTableCellHeaderSpacer11,
            this.xrTableCellHeaderSpacer12,
            this.xrTableCellHeaderSpacer13});
            this.xrTableRowHeader.Dpi = 254F;
            this.xrTableRowHeader.Name = "xrTableRowHeader";
            this.xrTableRowHeader.Weight = 1D;
            // 
            // xrTableCellHeaderLine
            // 
            this.xrTableCellHeaderLine.Dpi = 254F;
            this.xrTableCellHeaderLine.Name = "xrTableCellHeaderLine";
            this.xrTableCellHeaderLine.Weight = 0.11913357125292615D;
            // 
            // xrTableCellHeaderItemNo
            // 
            this.xrTableCellHeaderItemNo.Dpi = 254F;
            this.xrTableCellHeaderItemNo.Name = "xrTableCellHeaderItemNo";
            this.xrTableCellHeaderItemNo.Weight = 0.11913357125292616D;
            // 
            // xrTableCellHeaderTitle
            // 
            this.xrTableCellHeaderTitle.Dpi = 254F;
            this.xrTableCellHeaderTitle.Name = "xrTableCellHeaderTitle";
            this.xrTableCellHeaderTitle.StylePriority.UseTextAlignment = false;
            this.xrTableCellHeaderTitle.Text = "Item Notes";
            this.xrTableCellHeaderTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCellHeaderTitle.Weight = 0.37906138285833146D;
            // 
            // xrTableCellHeaderSpacer1
            // 
            this.xrTableCellHeaderSpacer1.Dpi = 254F;
            this.xrTableCellHeaderSpacer1.Name = "xrTableCellHeaderSpacer1";
            this.xrTableCellHeaderSpacer1.Weight = 0.21660649268635773D;
            // 
            // xrTableCellHeaderSpacer2
            // 
            this.xrTableCellHeaderSpacer2.Dpi = 254F;
            this.xrTableCellHeaderSpacer2.Name = "xrTableCellHeaderSpacer2";
            this.xrTableCellHeaderSpacer2.Weight = 0.21660650370353396D;
            // 
            // xrTableCellHeaderSpacer3
            // 
            this.xrTableCellHeaderSpacer3.Dpi = 254F;
            this.xrTableCellHeaderSpacer3.Name = "xrTableCellHeaderSpacer3";
            this.xrTableCellHeaderSpacer3.Weight = 0.10830324634317894D;
            // 
            // xrTableCellHeaderSpacer4
            // 
            this.xrTableCellHeaderSpacer4.Dpi = 254F;
            this.xrTableCellHeaderSpacer4.Name = "xrTableCellHeaderSpacer4";
            this.xrTableCellHeaderSpacer4.Weight = 0.19494584562115716D;
            // 
            // xrTableCellHeaderSpacer5
            // 
            this.xrTableCellHeaderSpacer5.Dpi = 254F;
            this.xrTableCellHeaderSpacer5.Name = "xrTableCellHeaderSpacer5";
            this.xrTableCellHeaderSpacer5.Weight = 0.19494585112974533D;
            // 
            // xrTableCellHeaderSpacer6
            // 
            this.xrTableCellHeaderSpacer6.Dpi = 254F;
            this.xrTableCellHeaderSpacer6.Name = "xrTableCellHeaderSpacer6";
            this.xrTableCellHeaderSpacer6.Weight = 0.1949458456211574D;
            // 
            // xrTableCellHeaderSpacer7
            // 
            this.xrTableCellHeaderSpacer7.Dpi = 254F;
            this.xrTableCellHeaderSpacer7.Name = "xrTableCellHeaderSpacer7";
            this.xrTableCellHeaderSpacer7.Weight = 0.1949458538840393D;
            // 
            // xrTableCellHeaderSpacer8
            // 
            this.xrTableCellHeaderSpacer8.Dpi = 254F;
            this.xrTableCellHeaderSpacer8.Name = "xrTableCellHeaderSpacer8";
            this.xrTableCellHeaderSpacer8.Weight = 0.2166065057692546D;
            // 
            // xrTableCellHeaderSpacer9
            // 
            this.xrTableCellHeaderSpacer9.Dpi = 254F;
            this.xrTableCellHeaderSpacer9.Name = "xrTableCellHeaderSpacer9";
            this.xrTableCellHeaderSpacer9.Weight = 0.21660650198210019D;
            // 
            // xrTableCellHeaderSpacer10
            // 
            this.xrTableCellHeaderSpacer10.Dpi = 254F;
            this.xrTableCellHeaderSpacer10.Name = "xrTableCellHeaderSpacer10";
            this.xrTableCellHeaderSpacer10.Weight = 0.21660650198210027D;
            // 
            // xrTableCellHeaderSpacer11
            // 
            this.xrTableCellHeaderSpacer11.Dpi = 254F;
            this.xrTableCellHeaderSpacer11.Name = "xrTableCellHeaderSpacer11";
            this.xrTableCellHeaderSpacer11.Weight = 0.2166064975063724D;
            // 
            // xrTableCellHeaderSpacer12
            // 
            this.xrTableCellHeaderSpacer12.Dpi = 254F;
            this.xrTableCellHeaderSpacer12.Name = "xrTableCellHeaderSpacer12";
            this.xrTableCellHeaderSpacer12.Weight = 0.2166064975063724D;
            // 
            // xrTableCellHeaderSpacer13
            // 
            this.xrTableCellHeaderSpacer13.Dpi = 254F;
            this.xrTableCellHeaderSpacer13.Name = "xrTableCellHeaderSpacer13";
            this.xrTableCellHeaderSpacer13.Weight = 0.21660647891488768D;
            // 
            // ItemNotesDetailReport
            // 
            this.ItemNotesDetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailItemNotes});
            this.ItemNotesDetailReport.DataMember = "ItemNotes";
            this.ItemNotesDetailReport.Dpi = 254F;
            this.ItemNotesDetailReport.Level = 0;
            this.ItemNotesDetailReport.Name = "ItemNotesDetailReport";
            // 
            // DetailItemNotes
            // 
            this.DetailItemNotes.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableNoteTitle,
            this.xrRichTextContent});
            this.DetailItemNotes.Dpi = 254F;
            this.DetailItemNotes.HeightF = 148F;
            this.DetailItemNotes.Name = "DetailItemNotes";
            // 
            // xrTableNoteTitle
            // 
            this.xrTableNoteTitle.Dpi = 254F;
            this.xrTableNoteTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableNoteTitle.Name = "xrTableNoteTitle";
            this.xrTableNoteTitle.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowNoteTitle});
            this.xrTableNoteTitle.SizeF = new System.Drawing.SizeF(2990F, 40F);
            this.xrTableNoteTitle.StyleName = "ColumnHeaders";
            // 
            // xrTableRowNoteTitle
            // 
            this.xrTableRowNoteTitle.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellNoteTitleLine,
            this.xrTableCellNoteTitleItemNo,
            this.xrTableCellNoteTitleText,
            this.xrTableCellNoteTitleSpacer1,
            this.xrTableCellNoteTitleSpacer2,
            this.xrTableCellNoteTitleSpacer3,
            this.xrTableCellNoteTitleSpacer4,
            this.xrTableCellNoteTitleSpacer5,
            this.xrTableCellNoteTitleSpacer6,
            this.xrTableCellNoteTitleSpacer7,
            this.xrTableCellNoteTitleSpacer8,
            this.xrTableCellNoteTitleSpacer9,
            this.xrTableCellNoteTitleSpacer10,
            this.xrTableCellNoteTitleSpacer11,
            this.xrTableCellNoteTitleSpacer12,
            this.xrTableCellNoteTitleSpacer13});
            this.xrTableRowNoteTitle.Dpi = 254F;
            this.xrTableRowNoteTitle.Name = "xrTableRowNoteTitle";
            this.xrTableRowNoteTitle.Weight = 1D;
            // 
            // xrTableCellNoteTitleLine
            // 
            this.xrTableCellNoteTitleLine.Dpi = 254F;
            this.xrTableCellNoteTitleLine.Name = "xrTableCellNoteTitleLine";
            this.xrTableCellNoteTitleLine.Weight = 0.11913357125292615D;
            // 
            // xrTableCellNoteTitleItemNo
            // 
            this.xrTableCellNoteTitleItemNo.Dpi = 254F;
            this.xrTableCellNoteTitleItemNo.Name = "xrTableCellNoteTitleItemNo";
            this.xrTableCellNoteTitleItemNo.Weight = 0.11913357125292616D;
            // 
            // xrTableCellNoteTitleText
            // 
            this.xrTableCellNoteTitleText.Dpi = 254F;
            this.xrTableCellNoteTitleText.Name = "xrTableCellNoteTitleText";
            this.xrTableCellNoteTitleText.StylePriority.UseTextAlignment = false;
            this.xrTableCellNoteTitleText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCellNoteTitleText.Weight = 0.37906138285833146D;
            this.xrTableCellNoteTitleText.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrTableCellNoteTitleText_BeforePrint);
            // 
            // xrTableCellNoteTitleSpacer1
            // 
            this.xrTableCellNoteTitleSpacer1.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer1.Name = "xrTableCellNoteTitleSpacer1";
            this.xrTableCellNoteTitleSpacer1.Weight = 0.21660649268635773D;
            // 
            // xrTableCellNoteTitleSpacer2
            // 
            this.xrTableCellNoteTitleSpacer2.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer2.Name = "xrTableCellNoteTitleSpacer2";
            this.xrTableCellNoteTitleSpacer2.Weight = 0.21660650370353396D;
            // 
            // xrTableCellNoteTitleSpacer3
            // 
            this.xrTableCellNoteTitleSpacer3.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer3.Name = "xrTableCellNoteTitleSpacer3";
            this.xrTableCellNoteTitleSpacer3.Weight = 0.10830324634317894D;
            // 
            // xrTableCellNoteTitleSpacer4
            // 
            this.xrTableCellNoteTitleSpacer4.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer4.Name = "xrTableCellNoteTitleSpacer4";
            this.xrTableCellNoteTitleSpacer4.Weight = 0.19494584562115716D;
            // 
            // xrTableCellNoteTitleSpacer5
            // 
            this.xrTableCellNoteTitleSpacer5.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer5.Name = "xrTableCellNoteTitleSpacer5";
            this.xrTableCellNoteTitleSpacer5.Weight = 0.19494585112974533D;
            // 
            // xrTableCellNoteTitleSpacer6
            // 
            this.xrTableCellNoteTitleSpacer6.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer6.Name = "xrTableCellNoteTitleSpacer6";
            this.xrTableCellNoteTitleSpacer6.Weight = 0.1949458456211574D;
            // 
            // xrTableCellNoteTitleSpacer7
            // 
            this.xrTableCellNoteTitleSpacer7.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer7.Name = "xrTableCellNoteTitleSpacer7";
            this.xrTableCellNoteTitleSpacer7.Weight = 0.1949458538840393D;
            // 
            // xrTableCellNoteTitleSpacer8
            // 
            this.xrTableCellNoteTitleSpacer8.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer8.Name = "xrTableCellNoteTitleSpacer8";
            this.xrTableCellNoteTitleSpacer8.Weight = 0.2166065057692546D;
            // 
            // xrTableCellNoteTitleSpacer9
            // 
            this.xrTableCellNoteTitleSpacer9.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer9.Name = "xrTableCellNoteTitleSpacer9";
            this.xrTableCellNoteTitleSpacer9.Weight = 0.21660650198210019D;
            // 
            // xrTableCellNoteTitleSpacer10
            // 
            this.xrTableCellNoteTitleSpacer10.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer10.Name = "xrTableCellNoteTitleSpacer10";
            this.xrTableCellNoteTitleSpacer10.Weight = 0.21660650198210027D;
            // 
            // xrTableCellNoteTitleSpacer11
            // 
            this.xrTableCellNoteTitleSpacer11.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer11.Name = "xrTableCellNoteTitleSpacer11";
            this.xrTableCellNoteTitleSpacer11.Weight = 0.2166064975063724D;
            // 
            // xrTableCellNoteTitleSpacer12
            // 
            this.xrTableCellNoteTitleSpacer12.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer12.Name = "xrTableCellNoteTitleSpacer12";
            this.xrTableCellNoteTitleSpacer12.Weight = 0.2166064975063724D;
            // 
            // xrTableCellNoteTitleSpacer13
            // 
            this.xrTableCellNoteTitleSpacer13.Dpi = 254F;
            this.xrTableCellNoteTitleSpacer13.Name = "xrTableCellNoteTitleSpacer13";
            this.xrTableCellNoteTitleSpacer13.Weight = 0.21660647891488768D;
            // 
            // xrRichTextContent
            // 
            this.xrRichTextContent.Dpi = 254F;
            this.xrRichTextContent.LocationFloat = new DevExpress.Utils.PointFloat(356.4F, 40F);
            this.xrRichTextContent.Name = "xrRichTextContent";
            this.xrRichTextContent.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 25, 25, 254F);
            this.xrRichTextContent.SizeF = new System.Drawing.SizeF(2633.6F, 100F);
            this.xrRichTextContent.Font = new DevExpress.Drawing.DXFont("Arial", 8.25F);
            this.xrRichTextContent.BeforePrint += new DevExpress.XtraReports.UI.BeforePrintEventHandler(this.xrRichTextContent_BeforePrint);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate.CostScheduleItemReportModel);
            // 
            // CostEstimateItemNotesSubreport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageHeader,
            this.ItemNotesDetailReport});
            this.DataSource = this.bindingSource1;
            this.PageWidth = 3190;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.GroupHeader,
            this.HeaderRow,
            this.ColumnHeaders,
            this.RowData,
            this.RowData_OddRow,
            this.RowData_Totals,
            this.CellData_Number});
            this.Version = "18.2";
            this.Controls.SetChildIndex(this.ItemNotesDetailReport, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.Detail, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableNoteTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichTextContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
