using System.Drawing;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Base
{
    /// <summary>
    /// Page header subreport of every estimation report, bound to the report's ReportInfoModel:
    /// the company's header image when there is one, then the company, project, report name and
    /// number. The owning report sizes it to its page width through LayoutHeaderAndControls.
    /// </summary>
    public class ReportHeader : XtraReport
    {
        private const float RowHeight = 45F;

        private readonly DetailBand _detail;
        private readonly XRPictureBox _headerImage;
        private readonly XRTable _informationTable;

        public ReportHeader()
        {
            _detail = new DetailBand { Dpi = 254F, Name = "Detail", HeightF = 0F };
            _headerImage = new XRPictureBox { Dpi = 254F, Name = "HeaderImage", Visible = false };
            _informationTable = new XRTable { Dpi = 254F, Name = "ReportInformation" };

            AddInformationRow("CompanyName", "[CompanyName]", new Font("Arial", 9.75F, FontStyle.Bold));
            AddInformationRow("ProjectName", "[ProjectName]", new Font("Arial", 8.25F, FontStyle.Bold));
            AddInformationRow("ReportName", "[ReportName] + Iif(IsNullOrEmpty([ReportNumber]), '', ' - ' + [ReportNumber])", new Font("Arial", 8.25F));
            AddInformationRow("TenderNumber", "Iif([ShowTenderNumber], [ProjectTenderNumber], '')", new Font("Arial", 8.25F));

            _detail.Controls.AddRange(new XRControl[] { _headerImage, _informationTable });
            Bands.AddRange(new Band[] { _detail, new TopMarginBand { Dpi = 254F, HeightF = 0F }, new BottomMarginBand { Dpi = 254F, HeightF = 0F } });

            Dpi = 254F;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Margins = new DevExpress.Drawing.DXMargins(0F, 0F, 0F, 0F);
            PageWidth = 2100;
            PageHeight = 2970;
            LayoutHeaderAndControls(null);
        }

        /// <summary>
        /// Lays the header out across the printable width: the image (kept to its aspect ratio, at
        /// most a quarter of the width high) above the information rows. Without an image only the
        /// rows show.
        /// </summary>
        public void LayoutHeaderAndControls(byte[] headerImage)
        {
            float width = PageWidth - Margins.Left - Margins.Right;
            float top = 0F;

            _headerImage.Visible = headerImage != null && headerImage.Length > 0;
            if (_headerImage.Visible)
            {
                using (var stream = new MemoryStream(headerImage))
                {
                    _headerImage.Image = Image.FromStream(stream);
                }
                float height = _headerImage.Image.Width == 0
                    ? 0F
                    : System.Math.Min(width / 4F, width * _headerImage.Image.Height / _headerImage.Image.Width);
                _headerImage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
                _headerImage.SizeF = new SizeF(width, height);
                top = height;
            }

            _informationTable.LocationFloat = new DevExpress.Utils.PointFloat(0F, top);
            _informationTable.SizeF = new SizeF(width, RowHeight * _informationTable.Rows.Count);
            _detail.HeightF = top + _informationTable.HeightF;
        }

        private void AddInformationRow(string name, string expression, Font font)
        {
            var cell = new XRTableCell { Dpi = 254F, Name = name, Weight = 1D, Font = font, TextAlignment = TextAlignment.MiddleLeft };
            cell.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", expression));
            var row = new XRTableRow { Dpi = 254F, Weight = 1D };
            row.Cells.Add(cell);
            _informationTable.Rows.Add(row);
        }
    }
}
